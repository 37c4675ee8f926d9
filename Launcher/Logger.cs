/*
 * Collects every Unity log message, with its time and type, in one buffer; SaveLog writes it to a
 * new desktop file and CopyLog puts it on the clipboard.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps what is logged, to save it to the desktop or copy it to the clipboard.
/// </summary>
public class Logger : MonoBehaviour
{
    private static StringBuilder log = new StringBuilder();

    public static string logFileName { get; private set; } = "";
    public static string logFilePath
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolderOption.Create), logFileName); }
    }

    private void Awake()
    {
        Application.logMessageReceived += Keep;
    }

    private static void Keep(string condition, string stackTrace, LogType type)
    {
        // Appends and reads share the lock, so Text never sees half a line.
        lock (log)
            log.AppendLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + type + ": " + condition);
    }

    private static string Text()
    {
        lock (log)
            return log.ToString();
    }

    public static void SaveLog()
    {
        // A timestamped name per save, so each save makes a new file; until the first save,
        // logFilePath is just the desktop folder.
        logFileName = "LauncherLog_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".txt";
        File.WriteAllText(logFilePath, Text());
    }

    public static void CopyLog()
    {
        GUIUtility.systemCopyBuffer = Text();
    }
}
