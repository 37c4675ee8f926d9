// Stand-in for the launcher's hidden-string decoder, whose code is not part of this project: it
// hands the text back unchanged, so the names it would reveal stay as they are written.
public static class Decrypt
{
    public static string Destlit(string text)
    {
        return text;
    }
}
