/*
 * Tests the jobs around an installed game, such as uninstalling, playing, waiting for a running
 * game, closing mid-job, the side folder buttons, presence lines and a disabled launcher. Each
 * test starts from Installed, which lays version 4.6.5 on disk, serves a password-protected zip
 * and runs the first check to its end. Tests then act through Do and step frames with Run or
 * RunUntil. They read the screen text, the manager's state and what was printed. RunningGame gives
 * a real process that the manager counts as the game being open.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Uninstall, play, waiting for a running game, closing while busy, side buttons, rich presence, a disabled launcher.</summary>
public class GameJobsTests
{
    /// <summary>
    /// With the default sheet version the check ends Updated; "4.6.6" makes the installed 4.6.5
    /// Obsolete, so Update is offered.
    /// </summary>
    static Launch Installed(string sheetVersion = "4.6.5")
    {
        var launch = new Launch(OnlineCheckTests.Sheet(sheetVersion));
        // The password means an update stops at the password popup, which several tests wait for.
        launch.server.Set("/game.zip", InstallTests.GameZip("4.6.5", "secret"));
        launch.Installed("4.6.5");
        launch.Start();
        launch.RunUntil(() => launch.manager.checkDone, "the check");
        return launch;
    }

    /// <summary>A running process that isPlaying takes for the game: named as the game, its file the game's executable.</summary>
    static Process RunningGame(Launch launch)
    {
        // The copied sleep program becomes the game's executable, and a link named IFSCL in the
        // game folder points at it. Started through the link, the process carries the game's name
        // while its file is the executable. It lasts 30 seconds unless killed.
        string exe = launch.manager.exePath, link = Path.Combine(launch.GamePath(), "IFSCL");
        File.Copy("/bin/sleep", exe, true);
        File.CreateSymbolicLink(link, exe);
        return Process.Start(link, "30");
    }

    [Fact]
    public void UninstallAsksFirst()
    {
        using Launch launch = Installed();
        launch.Do("click Uninstall");
        Assert.Equal("Are you sure you want to uninstall this game data files?", launch.scene.Screen()["Dialog/Text"]);
        // Answering no must leave the game in place; the tenth of a second of frames gives the
        // manager time to act if it were going to.
        launch.Do("click no");
        launch.Run(0.1f);
        Assert.True(launch.manager.gameInstalled);
        launch.Do("click Uninstall");
        launch.Do("click yes");
        launch.RunUntil(() => launch.manager.checkDone && launch.manager.state == UpdaterManager.State.Uninstalled, "the uninstall");
        Assert.False(Directory.Exists(launch.GamePath()));
    }

    [Fact]
    public void PlayStartsTheGameThenClosesWhenSet()
    {
        using Launch launch = Installed();
        string played = Path.Combine(launch.folder, "played");
        // A shell script that only creates the "played" file, so its existence proves the game was
        // launched. 0x1ED is mode 755, which makes the script executable.
        File.WriteAllText(launch.manager.exePath, "#!/bin/sh\ntouch '" + played + "'\n");
        File.SetUnixFileMode(launch.manager.exePath, (UnixFileMode)0x1ED);
        launch.Do("click Play");
        launch.RunUntil(() => File.Exists(played), "the game to start");
        Assert.Contains("[discord] IFSCL: Game being played", launch.output.ToString());
        Assert.False(Host.quit);
        // Setting the flag stores 1 under CloseAfterPlay, and the next Play quits the host at
        // once, before any frame runs.
        WindowManager.closeAfterPlay = true;
        Assert.Equal(1, PlayerPrefs.GetInt("CloseAfterPlay"));
        launch.Do("click Play");
        Assert.True(Host.quit);
    }

    [Fact]
    public void UninstallAndUpdateWaitForTheGameToClose()
    {
        using Launch launch = Installed("4.6.6");
        using Process game = RunningGame(launch);
        // With the game process running, the confirmed uninstall waits behind a dialog until the
        // process is killed. Then it goes on, and the dialog closes.
        launch.Do("click Uninstall");
        launch.Do("click yes");
        launch.RunUntil(() => launch.Shown("Dialog/Text"), "the dialog");
        Assert.StartsWith("The game is still open. / The uninstallation", launch.scene.Screen()["Dialog/Text"]);
        Assert.Contains("[discord] IFSCL: Game being played", launch.output.ToString());
        game.Kill();
        game.WaitForExit();
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Uninstalled, "the uninstall");
        Assert.False(launch.Shown("Dialog/Text"));

        // The version is laid again and a second game process started, so F5 finds 4.6.5 Obsolete
        // and the update also waits. The password popup only comes once that process ends.
        launch.Installed("4.6.5");
        using Process again = RunningGame(launch);
        launch.Do("key F5");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Obsolete, "the check");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Dialog/Text"), "the dialog");
        Assert.StartsWith("The game is still open. / The installation process", launch.scene.Screen()["Dialog/Text"]);
        Assert.False(launch.Shown("Password/Title"));
        again.Kill();
        again.WaitForExit();
        launch.RunUntil(() => launch.Shown("Password/Title"), "the installation to go on");
        Assert.False(launch.Shown("Dialog/Text"));
    }

    [Fact]
    public void CloseWhileBusyAsksAndItsQuitCancelsTheWork()
    {
        using Launch launch = Installed("4.6.6");
        // A held path makes the server send half the zip and wait. The download stays in
        // Downloading until the server is disposed.
        launch.server.held = "/game.zip";
        launch.Do("click Update");
        launch.RunUntil(() => launch.manager.downloadBytes > 0, "the download");
        launch.Do("click Close");
        Assert.Equal("CLOSE?", launch.scene.Screen()["Dialog/Title"]);
        Assert.StartsWith("A download is in progress.", launch.scene.Screen()["Dialog/Text"]);
        // Cancel leaves the download running. Quit then ends the host, stops the download and
        // removes the partial zip.
        launch.Do("click cancel");
        launch.Run(0.1f);
        Assert.Equal(UpdaterManager.State.Downloading, launch.manager.state);
        Assert.False(Host.quit);
        launch.Do("click Close");
        launch.Do("click quit");
        Assert.True(Host.quit);
        Assert.NotEqual(UpdaterManager.State.Downloading, launch.manager.state);
        Assert.False(File.Exists(launch.manager.zipPath));
    }

    [Fact]
    public void CloseWhileInstallingAsksUnlessLeftShiftIsHeld()
    {
        using Launch launch = Installed("4.6.6");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Password/Title"), "the password popup");
        launch.Do("click Close");
        Assert.StartsWith("An installation is in progress.", launch.scene.Screen()["Dialog/Text"]);
        launch.Do("click cancel");
        // With LeftShift held, Close quits without the dialog. The two frames of 0.02 s at 60 per
        // second let the held key register. The installation is left in Installing rather than
        // cancelled.
        launch.Do("hold LeftShift");
        launch.Run(0.02f);
        launch.Do("click Close");
        Assert.True(Host.quit);
        Assert.Equal(UpdaterManager.State.Installing, launch.manager.state);
    }

    [Fact]
    public void SideButtonsOpenTheGameAndPluginsFolders()
    {
        using Launch launch = Installed();
        // The plugins button stays disabled until the home has a Documents folder and the game
        // folder has the file written below; after F5 it opens a folder under Documents.
        Assert.Equal("[PLUGINS FOLDER] (disabled)", launch.scene.Screen()["Game/PluginsFolder"]);
        Directory.CreateDirectory(Path.Combine(launch.folder, "Documents"));
        File.WriteAllText(Path.Combine(launch.GamePath(), "IFSCLQO{a}1rmxh\"`J3\u0015zkqE^gorupscwm w.x5o"), "");
        launch.F5();
        launch.Do("click GameFolder");
        launch.Do("click PluginsFolder");
        string output = launch.output.ToString();
        Assert.Contains("[open] file://" + launch.GamePath() + "\n", output);
        Assert.Contains("[open] file://" + Path.Combine(launch.folder, "Documents") + "/TalleTecGames/IFSCL465/LyokoAPI_UserFile\n", output);

        launch.Do("click Uninstall");
        launch.Do("click yes");
        // Once the game is uninstalled, the installation folder button turns disabled too.
        launch.RunUntil(() => launch.manager.checkDone && !launch.manager.gameInstalled, "the uninstall");
        Assert.Equal("[INSTALLATION FOLDER] (disabled)", launch.scene.Screen()["Game/GameFolder"]);
    }

    [Fact]
    public void RichPresenceFollowsTheManagerAndLeavesOutPlayingWhenClosingAfterPlay()
    {
        using Launch launch = Installed("4.6.6");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Password/Title"), "the password popup");
        Assert.Contains("[discord] IFSCL: Game being downloaded", launch.output.ToString());
        launch.Do("click Cancel");
        launch.RunUntil(() => launch.manager.checkDone, "the check");
        // The output is cleared so that only what follows the game's start is checked. With
        // close-after-play on, the presence line is the game's name alone, without the played
        // text.
        WindowManager.closeAfterPlay = true;
        launch.output.GetStringBuilder().Clear();
        using Process game = RunningGame(launch);
        Assert.True(launch.manager.isPlaying);
        Assert.Contains("[discord] IFSCL\n", launch.output.ToString());
        Assert.DoesNotContain("played", launch.output.ToString());
        game.Kill();
        game.WaitForExit();
    }

    [Fact]
    public void ADisabledLauncherStopsTheGameJobs()
    {
        using Launch launch = Installed("4.6.6");
        Assert.Equal(UpdaterManager.State.Obsolete, launch.manager.state);
        // Once the flag is set, the next frames show the update message as the status and clear
        // checkDone. The install, update and repair options vanish, while Uninstall and Play stay.
        KolossusVersionManager.launcherDisabled = true;
        launch.Run(0.5f);
        Assert.Equal("Kolossus is not updated. Please update it.", launch.Status);
        Assert.False(launch.manager.checkDone);
        var screen = launch.scene.Screen();
        Assert.False(screen.ContainsKey("Game/Options/Install") || screen.ContainsKey("Game/Options/Update") || screen.ContainsKey("Game/Options/Repair"));
        Assert.Equal("[UNINSTALL]", screen["Game/Options/Uninstall"]);
        Assert.Equal("[PLAY]", screen["Game/Play"]);
    }
}
