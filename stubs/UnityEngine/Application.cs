// Stand-in for the Unity engine (this machine has no Unity): the application, the log, player
// preferences, the clipboard, resources and the analytics service (which only logs here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Func<bool> wantsToQuit;

        /// <summary>As a built player's: the folder beside the executable named after it.</summary>
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.FriendlyName + "_Data");

        public static string version =>
            (Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "1.0.0").Split('+')[0];

        /// <summary>The browser or file explorer is a host program: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);

        public static void Quit()
        {
            if (wantsToQuit != null && wantsToQuit.GetInvocationList().Cast<Func<bool>>().Any(handler => !handler()))
                return;
            Host.quit = true;
        }

        internal static void Log(LogType type, object message)
        {
            Console.Error.WriteLine("[" + type + "] " + message);
            logMessageReceived?.Invoke(message?.ToString(), Environment.StackTrace, type);
        }

        internal static void ResetHandlers()
        {
            logMessageReceived = null;
            wantsToQuit = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(LogType.Log, message);
        public static void LogWarning(object message) => Application.Log(LogType.Warning, message);
        public static void LogError(object message) => Application.Log(LogType.Error, message);
    }

    /// <summary>Kept in PlayerPrefs.txt in the current folder, a key=value line each.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        static Dictionary<string, string> Read() =>
            File.Exists(FilePath)
                ? File.ReadAllLines(FilePath).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class GUIUtility
    {
        static string clipboard = "";

        /// <summary>The system clipboard is a host's: what is copied is kept and printed.</summary>
        public static string systemCopyBuffer
        {
            get { return clipboard; }
            set
            {
                clipboard = value;
                Console.WriteLine("[clipboard] " + value.Length + " characters copied");
            }
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.png beside the program; null when it is missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
                return null;
            var texture = new Texture2D(2, 2) { name = path };
            texture.LoadImage(File.ReadAllBytes(file));
            if (systemTypeInstance == typeof(Sprite))
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return texture;
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    /// <summary>The analytics service stand-in: logs the event and answers Ok.</summary>
    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            Debug.Log("Analytics event: " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
