namespace Translations
{
    /// <summary>
    /// Base of the text tables.
    /// </summary>
    public abstract class DB
    {
    }
}
