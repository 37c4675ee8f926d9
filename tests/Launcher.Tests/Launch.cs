using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's launcher: a fresh folder as the current one and as home, a local server for the web
/// requests, and the Player's scene with its frames stepped by the test.
/// </summary>
public class Launch : IDisposable
{
    public readonly string folder = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
    public readonly Server server = new Server();
    public Scene scene;
    /// <summary>Every state the manager takes, in order.</summary>
    public readonly List<UpdaterManager.State> states = new List<UpdaterManager.State>();
    /// <summary>What the launcher and its stand-ins print while the test runs.</summary>
    public readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>The data folder's and version file's names as UpdaterManager builds them (Decrypt's stand-in hands them back as written).</summary>
    public const string DataFolder = "QO{a}1lxdl$hGr>BwiOzx5", VersionFile = DataFolder + "jjntJ o{a";
    public UpdaterManager manager => scene.manager;
    public string Status => scene.Screen().GetValueOrDefault("Game/Status");

    public Launch(string sheet = null)
    {
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Environment.SetEnvironmentVariable("HOME", folder);
        // The host programs' stand-ins beside the Player (explorer.exe) are found as from its folder.
        if (!Environment.GetEnvironmentVariable("PATH").StartsWith(AppContext.BaseDirectory))
            Environment.SetEnvironmentVariable("PATH", AppContext.BaseDirectory + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.ServerVariable, server.address);
        if (sheet != null)
            server.Sheet(sheet);
        Console.SetOut(TextWriter.Synchronized(output));
        Localization.language = "en";
        KolossusVersionManager.launcherDisabled = false;
        foreach (string field in new[] { "ums", "skipCanClose", "lastRefresh" })
        {
            FieldInfo f = typeof(WindowManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
            f.SetValue(null, field == "ums" ? new List<UpdaterManager>() : Activator.CreateInstance(f.FieldType));
        }
    }

    public string GamePath(Game game = Game.IFSCL) => Path.Combine(folder, "app", game.ToString());

    /// <summary>Lays an installed game: its data folder and its version file.</summary>
    public void Installed(string version, Game game = Game.IFSCL)
    {
        Directory.CreateDirectory(Path.Combine(GamePath(game), game + DataFolder));
        File.WriteAllText(Path.Combine(GamePath(game), game + VersionFile), version);
    }

    public Launch Start()
    {
        scene = Scene.Build();
        manager.updateStateCallback.AddListener(states.Add);
        Host.Frame(1 / 60f);
        Host.Focus(true);
        return this;
    }

    /// <summary>Frames of 1/60 s each until the condition holds; fails after ten real seconds.</summary>
    public void RunUntil(Func<bool> condition, string what)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "Timed out waiting for " + what + "; status: " + Status);
            Host.Frame(1 / 60f);
            Thread.Sleep(1);
        }
    }

    public void Run(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Host.Frame(1 / 60f);
            Thread.Sleep(1);
        }
    }

    public void Do(string command) => Assert.Equal("", Program.Execute(scene, command));

    /// <summary>F5, and the check it starts run to its end.</summary>
    public void F5()
    {
        Do("key F5");
        Run(0.05f);
        RunUntil(() => manager.checkDone, "the check");
    }

    public bool Shown(string path) => scene.Screen().ContainsKey(path);

    public void Dispose()
    {
        Host.Reset();
        Console.SetOut(console);
        server.Dispose();
        Directory.SetCurrentDirectory(Path.GetTempPath());
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT { public int left, top, right, bottom; }
    [DllImport("user32.dll")] static extern IntPtr GetActiveWindow();
    [DllImport("user32.dll")] static extern bool GetWindowRect(IntPtr hwnd, out RECT rect);
    [DllImport("user32.dll")] static extern bool IsIconic(IntPtr hwnd);
    public static RECT Window { get { GetWindowRect(GetActiveWindow(), out RECT r); return r; } }
    public static bool Minimized => IsIconic(GetActiveWindow());
}

/// <summary>An HTTP server on 127.0.0.1: a body (and the length that HEAD tells) for each path.</summary>
public class Server : IDisposable
{
    public readonly string address;
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, (int status, byte[] body, long headLength)> paths = new Dictionary<string, (int, byte[], long)>();
    public const string SheetPath = "/feeds/download/spreadsheets/Export";
    /// <summary>While a path is held, a GET of it sends half its body and waits for the release.</summary>
    public string held;
    public readonly ManualResetEventSlim release = new ManualResetEventSlim();

    public Server()
    {
        for (int port = 20000 + new Random().Next(20000); ; port++)
        {
            try
            {
                listener.Prefixes.Add(address = "http://127.0.0.1:" + port + "/");
                listener.Start();
                break;
            }
            catch (HttpListenerException)
            {
                listener.Prefixes.Clear();
            }
        }
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Set(string path, byte[] body, int status = 200, long headLength = -1)
    {
        lock (paths)
            paths[path] = (status, body, headLength < 0 ? body.Length : headLength);
    }

    public void Sheet(string csv) => Set(SheetPath, System.Text.Encoding.UTF8.GetBytes(csv));

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        (int status, byte[] body, long headLength) answer;
        lock (paths)
            if (!paths.TryGetValue(context.Request.Url.AbsolutePath, out answer))
                answer = (404, new byte[0], 0);
        try
        {
            context.Response.StatusCode = answer.status;
            bool head = context.Request.HttpMethod == "HEAD";
            context.Response.ContentLength64 = head ? answer.headLength : answer.body.Length;
            int half = context.Request.Url.AbsolutePath == held ? answer.body.Length / 2 : answer.body.Length;
            if (!head)
                context.Response.OutputStream.Write(answer.body, 0, half);
            if (!head && half < answer.body.Length)
            {
                context.Response.OutputStream.Flush();
                release.Wait(TimeSpan.FromSeconds(10));
                context.Response.OutputStream.Write(answer.body, half, answer.body.Length - half);
            }
            context.Response.Close();
        }
        catch (Exception) { }
    }

    public void Dispose()
    {
        release.Set();
        listener.Close();
    }
}
