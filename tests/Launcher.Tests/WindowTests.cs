/*
 * Drives the launcher window through Launch with its server disposed, so web requests find nothing
 * listening and the updater settles in NoConnexion. Each test starts a fresh offline launcher and
 * feeds it clicks, keys, drags or simulated time. It then reads the screen's text by element path,
 * the recorded updater states, the window rectangle or the clipboard.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The window's jobs, with nothing listening where the web requests go.</summary>
public class WindowTests
{
    /// <summary>
    /// Disposes the server before Start so that the launcher's first connection check already has
    /// nothing to reach.
    /// </summary>
    static Launch Offline()
    {
        var launch = new Launch();
        launch.server.Dispose();
        return launch.Start();
    }

    [Fact]
    public void StartPlacesTheWindowAndShowsTitleCreditsAndNoConnection()
    {
        using Launch launch = Offline();
        // The window spans 1024 by 480 pixels, from 448 to 1472 across and 300 to 780 down.
        Assert.Equal((448, 300, 1472, 780), (Launch.Window.left, Launch.Window.top, Launch.Window.right, Launch.Window.bottom));
        var screen = launch.scene.Screen();
        Assert.Equal("KOLOSSUS LAUNCHER v." + Application.version, screen["Window/TitleBar/Title"]);
        Assert.Equal("Code: MelbeLio - Design: Beltator", screen["Window/Credits"]);
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.NoConnexion, "no connection");
        Assert.StartsWith("Impossible to establish a connection to the Internet", launch.Status);
        // The refresh button stays hidden for at least 4.5 seconds after the failed check and
        // appears by 5.5 seconds.
        launch.Run(4.5f);
        Assert.False(launch.Shown("Game/Refresh"));
        launch.Run(1);
        Assert.Equal("[REFRESH]", launch.scene.Screen()["Game/Refresh"]);
    }

    [Fact]
    public void MinimizeAndDrag()
    {
        using Launch launch = Offline();
        launch.Do("drag 100 -40");
        // The window ends 50 right and 20 up from its start, half of the 100 and -40 drag offsets.
        Assert.Equal((498, 280), (Launch.Window.left, Launch.Window.top));
        Assert.False(Launch.Minimized);
        launch.Do("click Minimize");
        Assert.True(Launch.Minimized);
    }

    [Fact]
    public void TabsSwitchTheGameAndBack()
    {
        using Launch launch = Offline();
        launch.Do("click LyokoConquerors");
        Assert.Equal(Game.LyokoConquerors, launch.manager.gameName);
        Assert.Equal("shown picture titleLyokoConquerors", launch.scene.Screen()["Game/GameTitle"]);
        launch.Do("click IFSCL");
        Assert.Equal(Game.IFSCL, launch.manager.gameName);
        Assert.Equal("shown picture iconIFSCL", launch.scene.Screen()["Game/GameIcon"]);
    }

    [Fact]
    public void RefreshButtonAndF5CheckAgain()
    {
        using Launch launch = Offline();
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.NoConnexion, "no connection");
        launch.Run(6);
        // Clearing the recorded states makes states[0] the first state the click causes.
        launch.states.Clear();
        launch.Do("click Refresh");
        Assert.Equal(UpdaterManager.State.Connecting, launch.states[0]);
        Assert.False(launch.Shown("Game/Refresh"));
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.NoConnexion, "no connection");
        launch.states.Clear();
        launch.Do("key F5");
        launch.RunUntil(() => launch.states.Contains(UpdaterManager.State.Connecting), "F5's check");
    }

    [Fact]
    public void CloseWhileIdleQuits()
    {
        using Launch launch = Offline();
        launch.Do("click Close");
        // With no update running, closing sets Host.quit.
        Assert.True(Host.quit);
    }

    [Fact]
    public void KeySequencesSaveAndCopyTheLog()
    {
        using Launch launch = Offline();
        Debug.Log("a line to find in the log");
        // This arrow sequence ending in B A saves the log to a Desktop folder under launch.folder;
        // the one ending in A B below copies it to the clipboard instead.
        launch.Do("key UpArrow UpArrow DownArrow DownArrow LeftArrow RightArrow LeftArrow RightArrow B A");
        launch.RunUntil(() => launch.Shown("Dialog/Text"), "the saved log's dialog");
        Assert.StartsWith("LOG SAVED TO DESKTOP", launch.scene.Screen()["Dialog/Text"]);
        // Single also checks that exactly one file was written.
        string saved = Directory.GetFiles(Path.Combine(launch.folder, "Desktop")).Single();
        Assert.Contains("a line to find in the log", File.ReadAllText(saved));
        Assert.Contains(Path.GetFileName(saved), launch.scene.Screen()["Dialog/Text"]);
        launch.Do("click Show file in explorer");
        Assert.False(launch.Shown("Dialog/Text"));

        launch.Do("key LeftArrow LeftArrow RightArrow RightArrow UpArrow DownArrow UpArrow DownArrow A B");
        launch.RunUntil(() => launch.Shown("Dialog/Text"), "the copied log's dialog");
        Assert.StartsWith("LOG COPIED TO CLIPBOARD", launch.scene.Screen()["Dialog/Text"]);
        Assert.Contains("a line to find in the log", GUIUtility.systemCopyBuffer);
        // Emptying the clipboard first shows that Copy again writes the log anew rather than
        // leaving the earlier copy.
        GUIUtility.systemCopyBuffer = "";
        launch.Do("click Copy again");
        Assert.Contains("a line to find in the log", GUIUtility.systemCopyBuffer);
    }
}
