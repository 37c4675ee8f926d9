/*
 * Tests how the launcher reads a game's online version sheet and which state, status and buttons
 * follow. Sheet builds the CSV with a version row, a download URL row, a trailer row and a list
 * row. The IFSCL column varies with the arguments, while LyokoConquerors keeps 3.1.0 and an empty
 * URL. Each test starts a launcher on such a sheet and waits for the state with WaitFor, and some
 * change the sheet and press F5.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Reading a game's online version sheet and the state it gives.</summary>
public class OnlineCheckTests
{
    /// <summary>
    /// The tests serve the URL's path, /game.zip, from the local server.
    /// </summary>
    public static string Sheet(string version, string url = "https://files.example/game.zip", string trailer = "", string list = "") =>
        "key,IFSCL,LyokoConquerors\ncurVerNum.win.64," + version + ",3.1.0\nURL.win.64," + url + ",\ntrailerID," + trailer + ",\noverrideListID," + list + ",\n";

    static void WaitFor(Launch launch, UpdaterManager.State state) => launch.RunUntil(() => launch.manager.state == state, state.ToString());

    [Fact]
    public void NotInstalledOffersTheInstallWithTheSizeFromTheServer()
    {
        using var launch = new Launch(Sheet("4.6.5"));
        // The body is 10 bytes, but HEAD says 3 * 1048576 / 2 = 1572864 bytes, which shows as 1.5
        // MB; so the offered size comes from HEAD.
        launch.server.Set("/game.zip", new byte[10], headLength: 3 * 1048576 / 2);
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Uninstalled);
        Assert.Equal("This game isn't installed in your computer / Do you wish to install it? (4.6.5) (1.5 MB)", launch.Status);
        Assert.Equal("[INSTALL] (default)", launch.scene.Screen()["Game/Options/Install"]);
        Assert.False(launch.Shown("Game/Options/Uninstall"));
    }

    [Fact]
    public void NoAddressOrAMissingFileMeansUnavailable()
    {
        // An empty URL gives Unavailable. After the sheet gains a URL, F5 still gives Unavailable
        // because nothing is served at /game.zip.
        using var launch = new Launch(Sheet("4.6.5", url: ""));
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Unavailable);
        Assert.Equal("This game is not available for your computer at the moment", launch.Status);

        launch.server.Sheet(Sheet("4.6.5"));
        launch.F5();
        Assert.Equal(UpdaterManager.State.Unavailable, launch.manager.state);
        Assert.False(launch.Shown("Game/Options/Install"));
    }

    [Fact]
    public void AnInstalledGameIsObsoleteUpdatedOrBetaByTheSheet()
    {
        using var launch = new Launch(Sheet("4.6.5"));
        // 1048576 bytes show as 1.0 MB in the update line.
        launch.server.Set("/game.zip", new byte[1048576]);
        launch.Installed("4.6.4");
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Obsolete);
        Assert.Equal("You're not running the latest version / Current: 4.6.4 → Latest: 4.6.5 (1.0 MB)", launch.Status);
        Assert.Equal("[UPDATE] (default)", launch.scene.Screen()["Game/Options/Update"]);
        Assert.Equal("[PLAY]", launch.scene.Screen()["Game/Play"]);

        // A sheet version equal to the installed one gives Updated; an older one, 4.6.3, gives
        // Beta.
        launch.server.Sheet(Sheet("4.6.4"));
        launch.Do("key F5");
        WaitFor(launch, UpdaterManager.State.Updated);
        Assert.Equal("Your game is updated to the latest version / Installed version: 4.6.4", launch.Status);
        Assert.True(launch.Shown("Game/Options/Repair"));
        Assert.False(launch.Shown("Game/Options/Update"));

        launch.server.Sheet(Sheet("4.6.3"));
        launch.Do("key F5");
        WaitFor(launch, UpdaterManager.State.Beta);
        Assert.Equal("You're using an unpublished version of the game / [4.6.4]", launch.Status);
    }

    [Fact]
    public void NoConnectionThenTheServerComesBack()
    {
        using var launch = new Launch(Sheet("4.6.5"));
        launch.server.Set("/game.zip", new byte[10]);
        string server = launch.server.address;
        // Requests go to a port the test expects to give no answer, so the check ends NoConnexion.
        // The real address is restored before Refresh is clicked.
        Environment.SetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.ServerVariable, "http://127.0.0.1:9");
        launch.Start();
        WaitFor(launch, UpdaterManager.State.NoConnexion);
        launch.Run(5.5f);
        Environment.SetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.ServerVariable, server);
        launch.Do("click Refresh");
        WaitFor(launch, UpdaterManager.State.Uninstalled);
        Assert.False(launch.Shown("Game/Refresh"));
    }

    [Fact]
    public void AutoRefreshChecksAgainAfterItsMinutes()
    {
        using var launch = new Launch(Sheet("4.6.5"));
        launch.server.Set("/game.zip", new byte[10]);
        // With AutoRefreshTime at 1, a last refresh 50 seconds ago starts no check. At 61 seconds,
        // the next frames start one, and Connecting is its first state.
        PlayerPrefs.SetInt("AutoRefreshTime", 1);
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Uninstalled);
        FieldInfo lastRefresh = typeof(WindowManager).GetField("lastRefresh", BindingFlags.Static | BindingFlags.NonPublic);
        lastRefresh.SetValue(null, DateTime.Now.AddSeconds(-50));
        launch.states.Clear();
        launch.Run(0.1f);
        Assert.Empty(launch.states);
        lastRefresh.SetValue(null, DateTime.Now.AddSeconds(-61));
        launch.Run(0.02f);
        Assert.Equal(UpdaterManager.State.Connecting, launch.states[0]);
    }

    [Fact]
    public void TheTrailerPictureIsShownAndItsClickOpensTheTrailer()
    {
        // The trailer ID abc builds both the shown picture's address and the address that the
        // click opens. The picture is served from the local server at the matching path.
        using var launch = new Launch(Sheet("4.6.5", trailer: "abc"));
        launch.server.Set("/vi/abc/mqdefault.jpg", File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "iconIFSCL.png")));
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Unavailable);
        Assert.Equal("[LATEST TRAILER] picture https://i.ytimg.com/vi/abc/mqdefault.jpg", launch.scene.Screen()["Game/Trailer"]);
        launch.Do("click Trailer");
        Assert.Contains("[open] https://www.youtube.com/watch?v=abc&list=PL22E20FC527F52BEB", launch.output.ToString());
    }

    [Fact]
    public void EachTabReadsItsOwnColumnAndTheStatusFollowsTheLanguage()
    {
        // The Replace moves the download URL into the LyokoConquerors column. The first tab is
        // then Unavailable, and the second tab is Uninstalled at 3.1.0.
        using var launch = new Launch(Sheet("4.6.5", url: "") .Replace("URL.win.64,,", "URL.win.64,,https://files.example/lc.zip"));
        launch.server.Set("/lc.zip", new byte[10]);
        launch.Start();
        WaitFor(launch, UpdaterManager.State.Unavailable);
        launch.Do("click LyokoConquerors");
        WaitFor(launch, UpdaterManager.State.Uninstalled);
        Assert.StartsWith("This game isn't installed in your computer / Do you wish to install it? (3.1.0)", launch.Status);
        // Changing the language rewrites the status and button labels at once, with no frame run
        // between.
        launch.Do("language fr");
        Assert.StartsWith("Ce jeu n'est pas installé sur votre ordinateur", launch.Status);
        Assert.Equal("[INSTALLER] (default)", launch.scene.Screen()["Game/Options/Install"]);
        Assert.Equal("[DOSSIER D'INSTALLATION] (disabled)", launch.scene.Screen()["Game/GameFolder"]);
    }
}
