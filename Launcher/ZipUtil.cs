/*
 * Checks a zip's password and extracts the whole archive with it, reporting progress through the
 * given handler.
 */
using System;
using Ionic.Zip;

/// <summary>
/// Password-protected zips; a null password means none.
/// </summary>
public static class ZipUtil
{
    public static bool CheckPass(string zip, string pass)
    {
        return ZipFile.CheckZipPassword(zip, pass);
    }

    public static void UnzipWithPass(string zip, string folder, string pass, EventHandler<ExtractProgressEventArgs> progress)
    {
        using (ZipFile file = ZipFile.Read(zip))
        {
            file.Password = pass;
            file.ExtractProgress += progress;
            // Files already in the folder are overwritten without asking.
            file.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
        }
    }
}
