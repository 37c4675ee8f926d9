/*
 * Tests installing, updating and repairing a game, and cancelling a download, a password prompt or
 * an extraction, against zips served by the local server. GameZip builds each archive in memory
 * with DotNetZip. Ready serves it with a sheet at 4.6.5, can lay an installed version and runs the
 * first check. Installed waits for a finished install and asserts the state every success must
 * leave. That state is version 4.6.5 read back and the status line, with no zip and no "_old"
 * folder left over.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Ionic.Zip;
using Xunit;

/// <summary>Installing, updating and repairing a game; cancelling a download or an installation.</summary>
public class InstallTests
{
    /// <summary>
    /// The folder beside the test binaries that holds the icon and title pictures.
    /// </summary>
    static readonly string resources = Path.Combine(AppContext.BaseDirectory, "Resources");

    /// <summary>A game's zip: its data folder, version file and executable, and what is asked besides.</summary>
    public static byte[] GameZip(string version, string password = null, int padding = 0, bool pictures = false, int files = 0)
    {
        // A null password leaves the entries unencrypted.
        using var zip = new ZipFile { Password = password };
        // The entry names join the game's name with the same DataFolder and VersionFile constants
        // that Launch.Installed lays on disk, so an install and a laid game look alike.
        zip.AddEntry("IFSCL" + Launch.DataFolder + "/data.txt", "data " + version);
        zip.AddEntry("IFSCL" + Launch.VersionFile, version);
        zip.AddEntry("IFSCL.exe", "#!/bin/sh\nsleep 2\n");
        if (padding > 0)
            zip.AddEntry("padding.bin", new byte[padding]).CompressionLevel = Ionic.Zlib.CompressionLevel.None;
        // Many small entries make extraction last long enough for a test to cancel it partway.
        for (int i = 0; i < files; i++)
            zip.AddEntry("files/" + i, new byte[100]);
        if (pictures)
        {
            // The icon and title pictures go into the data folder; the first install test waits
            // for them to be shown at 64x64 and 256x64.
            zip.AddEntry("IFSCL" + Launch.DataFolder + "jjntG%~th", File.ReadAllBytes(Path.Combine(resources, "iconIFSCL.png")));
            zip.AddEntry("IFSCL" + Launch.DataFolder + "jjntZ%~th", File.ReadAllBytes(Path.Combine(resources, "titleIFSCL.png")));
        }
        var bytes = new MemoryStream();
        zip.Save(bytes);
        return bytes.ToArray();
    }

    /// <summary>
    /// A headLength of -1 makes HEAD tell the true body length. A larger value makes the finished
    /// download fall short.
    /// </summary>
    static Launch Ready(byte[] zip, string installed = null, int headLength = -1)
    {
        var launch = new Launch(OnlineCheckTests.Sheet("4.6.5"));
        launch.server.Set("/game.zip", zip, headLength: headLength);
        if (installed != null)
            launch.Installed(installed);
        launch.Start();
        launch.RunUntil(() => launch.manager.checkDone, "the check");
        return launch;
    }

    static void Installed(Launch launch)
    {
        // Downloaded is the state a finished install ends in; the version must also read back as
        // 4.6.5.
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Downloaded && launch.manager.currentVersion.niceNumber() == "4.6.5", "the installed version");
        Assert.Equal("Installation finished (4.6.5)", launch.Status);
        Assert.Equal("data 4.6.5", File.ReadAllText(Path.Combine(launch.GamePath(), "IFSCL" + Launch.DataFolder, "data.txt")));
        Assert.False(File.Exists(launch.manager.zipPath));
        Assert.False(Directory.Exists(launch.GamePath() + "_old"));
    }

    [Fact]
    public void InstallShowsTheDownloadThenReadsTheInstalledGameBack()
    {
        using Launch launch = Ready(GameZip("4.6.5", padding: 2 * 1048576, pictures: true));
        // Holding the zip halts the download halfway, so the status can be matched while it runs.
        // The pattern asks for a two-digit percentage, the megabytes done out of 2.0 and the time
        // left as mm:ss.
        launch.server.held = "/game.zip";
        launch.Do("click Install");
        var progress = new Regex(@"^Downloading version 4\.6\.5: [0-9]{2}%, [0-9]\.[0-9] MB / 2\.0 MB \([0-9]{2}:[0-9]{2}\)$");
        launch.RunUntil(() => progress.IsMatch(launch.Status), "the download's progress and time left");
        Assert.Equal("[Cancel]", launch.scene.Screen()["Game/Options/Cancel"]);
        launch.server.release.Set();
        Installed(launch);
        // The filter relies on the enum's order from Downloading to Downloaded, and it asserts the
        // three states came exactly once each, in that order.
        Assert.Equal(new[] { UpdaterManager.State.Downloading, UpdaterManager.State.Installing, UpdaterManager.State.Downloaded },
            launch.states.FindAll(s => s >= UpdaterManager.State.Downloading && s <= UpdaterManager.State.Downloaded));
        // The icon can appear some frames after the install ends, so it is waited for.
        launch.RunUntil(() => launch.scene.Screen()["Game/GameIcon"] == "shown picture 64x64", "the installed icon");
        Assert.Equal("shown picture 256x64", launch.scene.Screen()["Game/GameTitle"]);
    }

    [Fact]
    public void UpdateWithAPasswordAsksAgainUntilItIsRight()
    {
        using Launch launch = Ready(GameZip("4.6.5", "secret"), installed: "4.6.4");
        // A file of the old install is moved into the "_old" folder before the password is asked
        // for, and it is gone once the new version is in place.
        File.WriteAllText(Path.Combine(launch.GamePath(), "old.txt"), "");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Password/Title"), "the password popup");
        Assert.True(File.Exists(Path.Combine(launch.GamePath() + "_old", "old.txt")));
        Assert.False(launch.Shown("Password/Error"));
        launch.Do("type wrong");
        launch.Do("click Validate");
        launch.RunUntil(() => launch.Shown("Password/Error"), "the password error");
        Assert.Equal("Password mismatch", launch.scene.Screen()["Password/Error"]);
        // Validating again without typing keeps the popup open, with its input still shown after a
        // fifth of a second.
        launch.Do("click Validate");
        launch.Run(0.2f);
        Assert.True(launch.Shown("Password/Input"));
        launch.Do("type secret");
        launch.Do("click Validate");
        Installed(launch);
        Assert.False(File.Exists(Path.Combine(launch.GamePath(), "old.txt")));
    }

    [Fact]
    public void RepairInstallsTheSameVersionAgain()
    {
        using Launch launch = Ready(GameZip("4.6.5"), installed: "4.6.5");
        // Installed and latest versions match, so the state is Updated and Repair is offered.
        Assert.Equal(UpdaterManager.State.Updated, launch.manager.state);
        launch.Do("click Repair");
        Installed(launch);
    }

    [Fact]
    public void CancellingThePasswordBringsThePreviousInstallBack()
    {
        using Launch launch = Ready(GameZip("4.6.5", "secret"), installed: "4.6.4");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Password/Title"), "the password popup");
        // Cancelling the popup puts 4.6.4 back, removes "_old" and the zip, and a new check
        // reports Obsolete.
        launch.Do("click Cancel");
        Assert.False(launch.Shown("Password/Title"));
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Obsolete, "the check again");
        Assert.Equal("4.6.4", File.ReadAllText(Path.Combine(launch.GamePath(), "IFSCL" + Launch.VersionFile)));
        Assert.False(Directory.Exists(launch.GamePath() + "_old"));
        Assert.False(File.Exists(launch.manager.zipPath));
    }

    [Fact]
    public void CancelWhileDownloadingAsksFirst()
    {
        using Launch launch = Ready(GameZip("4.6.5", padding: 1048576));
        launch.server.held = "/game.zip";
        launch.Do("click Install");
        launch.RunUntil(() => launch.manager.downloadBytes > 0, "the download");
        launch.Do("click Cancel");
        Assert.StartsWith("All downloaded data will be lost. / However", launch.scene.Screen()["Dialog/Text"]);
        // Answering no keeps the download going; yes ends it, removes the zip and returns to
        // Uninstalled.
        launch.Do("click no");
        launch.Run(0.1f);
        Assert.Equal(UpdaterManager.State.Downloading, launch.manager.state);
        launch.Do("click Cancel");
        launch.Do("click yes");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Uninstalled, "the check again");
        Assert.False(File.Exists(launch.manager.zipPath));
    }

    [Fact]
    public void CancelWhileInstallingRestoresThePreviousInstall()
    {
        using Launch launch = Ready(GameZip("4.6.5", "secret"), installed: "4.6.4");
        launch.Do("click Update");
        launch.RunUntil(() => launch.Shown("Password/Title"), "the password popup");
        // This is the options row's Cancel, not the popup's. Its dialog warns that the downloaded
        // data goes and the previous install returns.
        launch.Do("click Options/Cancel");
        Assert.StartsWith("All downloaded data will be lost. / The previously installed version", launch.scene.Screen()["Dialog/Text"]);
        launch.Do("click yes");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Obsolete, "the check again");
        Assert.False(launch.Shown("Password/Title"));
        Assert.Equal("4.6.4", File.ReadAllText(Path.Combine(launch.GamePath(), "IFSCL" + Launch.VersionFile)));
    }

    [Fact]
    public void CancelWhileExtractingStopsItAndRestoresThePreviousInstall()
    {
        using Launch launch = Ready(GameZip("4.6.5", files: 4000), installed: "4.6.4");
        launch.Do("click Update");
        string files = Path.Combine(launch.GamePath(), "files");
        // Cancelling after more than 1000 of the 4000 files are extracted catches the extraction
        // partway through.
        launch.RunUntil(() => Directory.Exists(files) && Directory.GetFiles(files).Length > 1000, "the extraction");
        launch.Do("click Options/Cancel");
        launch.Do("click yes");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Obsolete, "the check again");
        // The pause gives any extraction still running time to end before the folder is checked.
        Thread.Sleep(300);
        Assert.False(Directory.Exists(files));
        Assert.Equal("4.6.4", File.ReadAllText(Path.Combine(launch.GamePath(), "IFSCL" + Launch.VersionFile)));
    }

    [Fact]
    public void AMissingZipIsAnErrorWithItsCode()
    {
        using Launch launch = Ready(GameZip("4.6.5"));
        // The zip is replaced by a 404 response, and the status line ends with that code.
        launch.server.Set("/game.zip", new byte[0], 404);
        launch.Do("click Install");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Error, "the error");
        Assert.Equal("An error has occurred during the download 404", launch.Status);
        launch.Run(0.1f);
        // After the error, the Refresh button is shown.
        Assert.Equal("[REFRESH]", launch.scene.Screen()["Game/Refresh"]);
    }

    [Fact]
    public void ADownloadShorterThanItsSizeIsIncomplete()
    {
        byte[] zip = GameZip("4.6.5");
        using Launch launch = Ready(zip, headLength: zip.Length + 100);
        launch.Do("click Install");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Error, "the error");
        Assert.StartsWith("The download couldn't be finished correctly.", launch.scene.Screen()["Dialog/Text"]);
    }

    [Fact]
    public void AFileThatIsNoZipIsAnError()
    {
        using Launch launch = Ready(new byte[5000]);
        launch.Do("click Install");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Error, "the error");
        Assert.False(Directory.Exists(launch.GamePath()));
    }

    [Fact]
    public void AFileThatIsNoZipKeepsTheInstalledGame()
    {
        using Launch launch = Ready(new byte[5000], installed: "4.6.4");
        launch.Do("click Update");
        launch.RunUntil(() => launch.manager.state == UpdaterManager.State.Error, "the error");
        Assert.Equal("4.6.4", File.ReadAllText(Path.Combine(launch.GamePath(), "IFSCL" + Launch.VersionFile)));
        // The failed update kept 4.6.4, so a new check finds it Obsolete again.
        launch.F5();
        Assert.Equal(UpdaterManager.State.Obsolete, launch.manager.state);
    }
}
