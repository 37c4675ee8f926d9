// The Player: plays the host's part of Unity for the launcher. It builds the scene, runs the frame
// loop at about 60 frames a second until Application.Quit goes through, prints what the screen
// shows as it changes, and reads typed commands for the user's clicks, typing and keys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed at start, by help, and after an unknown command.
    /// </summary>
    public const string Help =
        "Commands: click NAME (a shown button, by name or label) | type TEXT (into the shown field) | key K [K ...] " +
        "(press and release, e.g. F5, UpArrow, A) | hold K | release K | drag DX DY (the window, in pixels) | " +
        "language en|fr|es|it|pl|pt | wait SECONDS | screen | help";

    /// <summary>
    /// Game time, in seconds, before which typed commands stay queued; set by wait.
    /// </summary>
    static float waitUntil;

    public static int Main()
    {
        // Per the message, this variable names the server that answers the launcher's web
        // requests; exit code 2 marks it missing.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.ServerVariable)))
        {
            Console.Error.WriteLine(UnityEngine.Networking.UnityWebRequest.ServerVariable + " must name the server on this machine that answers the launcher's web requests, e.g. http://127.0.0.1:8000");
            return 2;
        }
        var commands = new BlockingCollection<string>();
        // A background thread reads the lines, so it does not keep the process alive, and queues
        // them for the frame loop.
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Add(line); }) { IsBackground = true }.Start();

        Console.WriteLine(Help);
        Scene scene = Scene.Build();
        var shown = new Dictionary<string, string>();
        var clock = Stopwatch.StartNew();
        double last = 0, printed = 0;
        bool focused = false;
        while (!Host.quit)
        {
            double now = clock.Elapsed.TotalSeconds;
            // Each frame gets the real seconds since the one before.
            Host.Frame((float)(now - last));
            last = now;
            // Focus is given once, after the first frame has run.
            if (!focused)
                Host.Focus(focused = true);
            bool acted = false;
            // All queued commands run in the same frame until one like "wait 2" at time 5 sets
            // waitUntil to 7; the rest wait for the first frame at time 7 or later.
            while (UnityEngine.Time.time >= waitUntil && commands.TryTake(out string line))
            {
                Console.WriteLine("> " + line);
                string answer = Execute(scene, line);
                if (answer != "")
                    Console.WriteLine(answer);
                acted = true;
            }
            // The screen is printed after commands ran, otherwise at most every half second.
            if (acted || now - printed > 0.5)
            {
                Print(scene.Screen(), shown);
                printed = now;
            }
            // Sleeps whatever is left of about 16 ms; a frame that took 20 ms sleeps 0.
            Thread.Sleep(Math.Max(0, 16 - (int)((clock.Elapsed.TotalSeconds - now) * 1000)));
        }
        Console.WriteLine("Application quit.");
        Host.Reset();
        return 0;
    }

    /// <summary>Prints the lines of the screen that changed since the last print.</summary>
    static void Print(Dictionary<string, string> screen, Dictionary<string, string> shown)
    {
        // Lines that are new or whose text changed.
        foreach (var line in screen.Where(l => !shown.TryGetValue(l.Key, out string v) || v != l.Value))
            Console.WriteLine("  " + line.Key + ": " + line.Value);
        // A line gone since the last print is reported as hidden.
        foreach (string gone in shown.Keys.Except(screen.Keys))
            Console.WriteLine("  " + gone + ": (hidden)");
        // The current screen becomes the reference for the next print.
        shown.Clear();
        foreach (var line in screen)
            shown[line.Key] = line.Value;
    }

    /// <summary>Runs one typed command; what it answers, "" when it went through silently.</summary>
    public static string Execute(Scene scene, string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest keeps inner spaces: "type  my secret word" gives "my secret word".
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        // Commands match in any case; a blank line has no first word and does nothing.
        switch (words.FirstOrDefault()?.ToLowerInvariant())
        {
            case null:
                return "";
            case "click":
                return scene.Click(rest) ? "" : "No shown, usable button named " + rest;
            case "type":
                return scene.Type(rest) ? "" : "No input field is shown";
            case "key":
            case "hold":
            case "release":
                var keys = new List<KeyCode>();
                // Every key is parsed before any is pressed, so one unknown name presses none.
                foreach (string word in words.Skip(1))
                {
                    if (!Enum.TryParse(word, true, out KeyCode key))
                        return "Unknown key " + word;
                    keys.Add(key);
                }
                // The first word as typed decides: "hold" only presses, "release" only releases,
                // and anything else presses then releases each key in turn.
                foreach (KeyCode key in keys)
                {
                    if (words[0] != "release")
                        Host.Key(key, true);
                    if (words[0] != "hold")
                        Host.Key(key, false);
                }
                return "";
            case "drag":
                if (words.Length != 3 || !float.TryParse(words[1], out float dx) || !float.TryParse(words[2], out float dy))
                    return "drag DX DY";
                // The drag area's events, with the mouse (Unity's y goes up) moved between them.
                Host.MoveMouse(new Vector3(100, 400));
                // Example: drag 30 20 moves the mouse from (100, 400) to (130, 380), so a positive
                // DY moves the window down the screen.
                scene.window.InitDrag();
                Host.MoveMouse(new Vector3(100 + dx, 400 - dy));
                scene.window.DragWindow();
                scene.window.EndDrag();
                return "";
            case "language":
                // The code is not checked; each object FindObjectsOfType returns then gets
                // UpdateTranslations on any component that has it, and the others are skipped.
                Localization.language = rest;
                foreach (var item in UnityEngine.Object.FindObjectsOfType<Transform>())
                    item.SendMessage("UpdateTranslations", SendMessageOptions.DontRequireReceiver);
                return "";
            case "wait":
                if (!float.TryParse(rest, out float seconds))
                    return "wait SECONDS";
                // Counted in game time, not wall time.
                waitUntil = UnityEngine.Time.time + seconds;
                return "";
            case "screen":
                // The whole screen, not only what changed.
                return string.Join("\n", scene.Screen().Select(l => "  " + l.Key + ": " + l.Value));
            case "help":
                return Help;
            default:
                return "Unknown command. " + Help;
        }
    }
}
