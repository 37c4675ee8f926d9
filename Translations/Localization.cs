using Translations;

/// <summary>
/// The launcher's texts in the chosen language.
/// </summary>
public static class Localization
{
    /// <summary>
    /// "en", "fr", "es", "it", "pl" or "pt".
    /// </summary>
    public static string language = "en";

    /// <summary>
    /// The text of Patchkit's row in the current language; null (and an error logged) for a key
    /// that is not in the table.
    /// </summary>
    public static string getPatchkit(string key)
    {
        Row row = Patchkit.Instance.GetRow(key);
        if (row == null)
            return null;
        switch (language)
        {
            case "fr":
                return row.fr;
            case "es":
                return row.es;
            case "it":
                return row.it;
            case "pl":
                return row.pl;
            case "pt":
                return row.pt;
            default:
                return row.en;
        }
    }
}
