/*
 * Runs a launcher for one selected game at a time. It reads a published version sheet, compares
 * the online version with the installed one, and drives a State value that Update polls every
 * frame to start downloads and installs. Initialize clears all flags and starts the online check,
 * local version read and icon coroutines. getOnlineVersionNumber ends in SetStateWithOnlineData,
 * which picks a state and the default option button. A finished download switches to Installing,
 * and Update then runs Install on a background task that moves the old game aside, asks for the
 * zip password if needed, extracts, and cleans up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TMPro;
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.UI;
using Ionic.Zip;
using CielaSpike;

using Debug = UnityEngine.Debug;

public class UpdaterManager : MonoBehaviour
{
    #region Game & Version
    /// <summary>
    /// Backing field. The setter below reacts only when the value actually changes.
    /// </summary>
    private Game _gameName;
    public Game gameName
    {
        get
        {
            return _gameName;
        }
        set
        {
            // A different game reloads its bundled icons and restarts the whole check. Initialize
            // stops every coroutine and aborts any running request.
            if (_gameName != value)
            {
                _gameName = value;
                ReloadDefaultIcons();
                Initialize();
            }
        }
    }
    /// <summary>
    /// This is just the enum name, used as the folder name, the exe name and the process name.
    /// </summary>
    public string gameNameLong
    {
        get
        {
            return gameName.ToString();
        }
    }

    /// <summary>
    /// Called by the game tabs with an enum name. It is ignored while a download or install runs
    /// (canClose not No), so the active game can't change under an ongoing operation.
    /// </summary>
    public void SwitchTo(string newGameName)
    {
        if (canClose != CanClose.No)
            return;
        Game newGame = Game.Nothing;
        // If parsing fails, the error is logged and the current game is kept.
        if (!Enum.TryParse(newGameName, out newGame))
        {
            Debug.LogError("Trying to set a wrong game as parameter");
            return;
        }
        gameName = newGame;
    }

    public State _state = State.Connecting;
    /// <summary>
    /// Every assignment fires updateStateCallback, even one with an unchanged value. Start
    /// subscribes RefreshButtons to it, so each state change refreshes option availability.
    /// </summary>
    public State state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            updateStateCallback.Invoke(value);
        }
    }
    public StateEvent updateStateCallback = new StateEvent();
    public UnityEngine.Events.UnityEvent updateDownloadDataCallback;
    public Version currentVersion = new Version(0);
    /// <summary>
    /// Both versions start at Version(0) and are overwritten by the sheet read and by getVersion.
    /// </summary>
    public Version onlineVersion = new Version(0);
    /// <summary>
    /// An empty value means no downloadable build. "cl.fr" is a special value that makes
    /// DownloadUpdate open a web page instead of downloading.
    /// </summary>
    private string updateURL = "";

    public bool isConnected = true;
    /// <summary>
    /// Seconds the NoConnexion state waits before showing the refresh button. Initialize and Update
    /// reset it to 5.
    /// </summary>
    private float refreshCountdown = 5;
    public BoolEvent playStateChangedCallback = new BoolEvent();
    /// <summary>
    /// Zip password. null means "try without a password"; "" means the password prompt is waiting
    /// for PassCheck.
    /// </summary>
    private string pass = "";

    /// <summary>
    /// Kept in encoded form. getOnlineVersionNumber passes the selected one through Decrypt.Destlit
    /// before building the sheet link.
    /// </summary>
    private static string IFSCLVersionDocPublicID = "?Mw$SrIa@~rk\u001F$\u0014HVQ\u0018fdROn.LNOy/RhO,3J#{ad^B,i";
    private static string LCVersionDocPublicID = ".:]pKt\u000E4_1$hw+\u000Fki/fW:,VtQ^d!}ut\u007FH\u000CWq/piZvsluf";

    /// <summary>
    /// Selects the encoded sheet ID for the current game. Games without one get an empty string.
    /// </summary>
    private string latestVersionDocID
    {
        get
        {
            switch (gameName)
            {
                case Game.IFSCL:
                    return IFSCLVersionDocPublicID;
                case Game.LyokoConquerors:
                    return LCVersionDocPublicID;
                default:
                    return "";
            }
        }
    }

    #region Paths
    /// <summary>
    /// Paths are rooted at the parent of Application.dataPath, under app/&lt;game&gt;. For IFSCL
    /// this gives &lt;root&gt;/app/IFSCL, the exe at &lt;root&gt;/app/IFSCL/IFSCL.exe, and the zip
    /// at &lt;root&gt;/app/IFSCL.zip beside the game folder.
    /// </summary>
    public string gamePath
    {
        get
        {
            return Directory.GetParent(Application.dataPath).FullName + "/app/" + gameNameLong;
        }
    }

    public string exePath
    {
        get
        {
            return gamePath + "/" + gameNameLong + ".exe";
        }
    }

    /// <summary>
    /// Data folder inside the game folder, with an encoded suffix. The installed check and the
    /// local version and icon reads all depend on it.
    /// </summary>
    public string saLoc
    {
        get
        {
            return gamePath + "/" + gameNameLong + Decrypt.Destlit("QO{a}1lxdl$hGr>BwiOzx5");
        }
    }

    /// <summary>
    /// Returns an empty string unless a marker file with an encoded name exists in the game folder.
    /// Otherwise it returns a Documents folder whose name embeds currentVersion.niceNumber(true)
    /// with its dots removed.
    /// </summary>
    public string LAPIPath
    {
        get
        {
            if (!File.Exists(gamePath + "/" + gameNameLong + Decrypt.Destlit("QO{a}1rmxh\"`J3\u0015zkqE^gorupscwm w.x5o")))
                return "";
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TalleTecGames/IFSCL" + currentVersion.niceNumber(true).Replace(".", "") + "/LyokoAPI_UserFile");
        }
    }

    public string zipPath
    {
        get
        {
            // The zip sits outside gamePath, so moving or deleting the game folder during install
            // leaves it untouched.
            return Directory.GetParent(Application.dataPath).FullName + "/app/" + gameNameLong + ".zip";
        }
    }

    /// <summary>
    /// Requires both the game folder and its data folder. The exe itself is not checked.
    /// </summary>
    public bool gameInstalled
    {
        get
        {
            return Directory.Exists(gamePath) && Directory.Exists(saLoc);
        }
    }
    #endregion

    #region Trailer
    public string latTrailerID = "";
    public string trailerListID = "";
    #endregion
    #endregion

    #region Download variable
    /// <summary>
    /// Written by UpdateInstallProgress on the extraction thread and copied to the progress bar by
    /// Update on the main thread, since Unity UI objects belong to the main thread. Zero means no
    /// new value.
    /// </summary>
    private float downloadPercentage_threadSafe;
    /// <summary>
    /// The percent is stored directly as the bar's fill (0..1): setting 50 gives fillAmount 0.5,
    /// and the getter reads it back. During a download or install, setting it also fires
    /// updateDownloadDataCallback.
    /// </summary>
    public float downloadPercentage
    {
        get
        {
            return progressBar.fillAmount * 100;
        }
        set
        {
            progressBar.fillAmount = value / 100;
            if (canClose != CanClose.No)
                updateDownloadDataCallback.Invoke();
        }
    }
    /// <summary>
    /// Byte counts for the current download. A downloadSize of 0 means the expected size is
    /// unknown.
    /// </summary>
    public int downloadBytes;
    public int downloadSize;
    public DateTime downloadStart;
    public TimeSpan timeRemaining;
    /// <summary>
    /// Kept so that Initialize and CancelDownload can abort a download that is still in progress.
    /// </summary>
    public UnityEngine.Networking.UnityWebRequest downloadUWR;
    #endregion

    #region Installation variable
    public DateTime installStart;
    public string errorCode;
    /// <summary>
    /// Handle of the Install coroutine started through StartCoroutineAsync.
    /// </summary>
    protected Task task;
    /// <summary>
    /// Held for the whole extraction. CancelInstallation acquires it to wait until extraction has
    /// stopped.
    /// </summary>
    private readonly object extraction = new object();

    #region isDone
    /// <summary>
    /// checkDone and dataDownloaded are set when the sheet was read. downloadingSetup blocks a
    /// second DownloadUpdate. installationLaunched marks a running install and is also read by the
    /// extraction callback to cancel it.
    /// </summary>
    public bool checkDone;
    public bool dataDownloaded;
    public bool downloadingSetup;
    public bool installationLaunched;
    #endregion
    #endregion

    /// <summary>
    /// Derived only from state: Download or Install during those operations, No otherwise. It gates
    /// game switching, the cancel dialog and the progress callback.
    /// </summary>
    public CanClose canClose
    {
        get
        {
            if (state == State.Downloading)
                return CanClose.Download;
            if (state == State.Installing)
                return CanClose.Install;
            return CanClose.No;
        }
    }

    /// <summary>
    /// Counts only processes whose main module path equals exePath after slashes are normalized, so
    /// a same-named game from another folder doesn't match. Each call also fires
    /// playStateChangedCallback when the result differs from the previous one, so polling this
    /// getter is what reports the game starting or exiting.
    /// </summary>
    public bool isPlaying
    {
        get
        {
            bool running = false;
            foreach (Process process in Process.GetProcessesByName(gameNameLong))
            {
                if (process.MainModule.FileName.Replace("\\", "/") == exePath.Replace("\\", "/"))
                    running = true;
            }
            if (running != wasPlaying)
            {
                wasPlaying = running;
                playStateChangedCallback.Invoke(running);
            }
            return running;
        }
    }

    #region Managers
    public GameTabController gameSwitchTabs;
    #endregion

    #region Status UI
    public Image progressBar;
    public Button refreshButton;
    public Button playButton;
    public OptionsCarrousel optionsCarrousel;
    private TMP_Text refreshText;
    private TMP_Text playText;
    private bool wasPlaying = false;
    #endregion

    #region Cosmetic UI
    public GameObject loadIcon;
    public Image titleImage;
    public Image iconImage;
    private Sprite overrideIcon;
    private Sprite overrideTitle;
    #endregion

    #region Options Buttons
    public SideButton GameFolder;
    public SideButton LAPIButton;
    public TrailerButton trailerButton;
    public Sprite latTrailerPic;
    #endregion

    /// <summary>
    /// The list drops the enum's first name. Assigning gameName goes through the setter, which
    /// reloads icons and calls Initialize if the value differs.
    /// </summary>
    private void Awake()
    {
        var gameNames = new List<string>(Enum.GetNames(typeof(Game)));
        gameNames.RemoveAt(0);
        if (gameNames.Count >= 1)
        {
            gameName = Game.IFSCL;
        }
        else
        {
            Debug.LogError("No game is available");
            // With no game names beyond the first, this component removes itself.
            DestroyImmediate(this);
            return;
        }
        // The callback checks this != null because a destroyed Unity object compares equal to
        // null, so a tab click after destruction does nothing.
        gameSwitchTabs.Setup(gameNames, s => { if (this != null) SwitchTo(s); });
        ReloadDefaultIcons();
    }

    private void ReloadDefaultIcons()
    {
        titleImage.sprite = Resources.Load("title" + gameName.ToString(), typeof(Sprite)) as Sprite;
        iconImage.sprite = Resources.Load("icon" + gameName.ToString(), typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Hides the main controls and empties the progress bar when the manager goes away.
    /// </summary>
    private void OnDestroy()
    {
        titleImage.gameObject.SetActive(false);
        playButton.gameObject.SetActive(false);
        optionsCarrousel.gameObject.SetActive(false);
        refreshButton.gameObject.SetActive(false);
        loadIcon.SetActive(false);

        downloadPercentage = 0;
    }

    /// <summary>
    /// The progress bar is split between the two fetches: the sheet fills 0–50% and the trailer
    /// thumbnail fills 50–100%. A sheet downloadProgress of 0.6 shows 30.
    /// </summary>
    IEnumerator getOnlineVersionNumber()
    {
        downloadPercentage = 0;
        UnityWebRequest www = new UnityWebRequest(Online.GoogleDrive.GetSheetDownloadLink(Decrypt.Destlit(latestVersionDocID).Trim(), "0"));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SendWebRequest();
        while (!www.isDone)
        {
            downloadPercentage = www.downloadProgress * 100 / 2;
            yield return null;
        }
        downloadPercentage = 50;
        Debug.Log("getOnlineVersionNumber response code: " + www.responseCode);

        // Any request error is treated as being offline. Update later shows the refresh button and
        // re-evaluates once isConnected is true.
        if (!string.IsNullOrEmpty(www.error))
        {
            isConnected = false;
            dataDownloaded = false;
            state = State.NoConnexion;
            Debug.Log("Error on downloading data (" + gameNameLong + ") " + www.error + "\nAssuming no connexion");
        }
        else
        {
            // Cells are looked up by a row key built from OS and bitness, in the column named
            // after the game. On 64-bit Windows the keys are "curVerNum.win.64" and "URL.win.64".
            CSVReader reader = CSVReader.New(www.downloadHandler.text);
            string os = "";
            string bit = "";
            os = ".win";
            if (Environment.Is64BitOperatingSystem)
                bit = ".64";
            else
                bit = ".32";
            string onlineVersionString = reader.SafeParse("curVerNum" + os + bit, gameName.ToString(), "", false);
            updateURL = reader.SafeParse("URL" + os + bit, gameName.ToString(), "", false);
            latTrailerID = reader.SafeParse("trailerID", gameName.ToString(), "", false);
            trailerListID = reader.SafeParse("overrideListID", gameName.ToString(), "PL22E20FC527F52BEB", true);

            // The thumbnail is fetched only when the sheet gives a trailer ID. A failed thumbnail
            // is skipped and does not affect the version check.
            if (!string.IsNullOrEmpty(latTrailerID.Trim()))
            {
                UnityWebRequest wwwT = new UnityWebRequest("https://i.ytimg.com/vi/" + latTrailerID + "/mqdefault.jpg");
                wwwT.downloadHandler = new DownloadHandlerTexture();
                wwwT.SendWebRequest();
                while (!wwwT.isDone)
                {
                    downloadPercentage = 50 + wwwT.downloadProgress * 100 / 2;
                    yield return null;
                }
                if (string.IsNullOrEmpty(wwwT.error))
                {
                    Texture2D myTexture = ((DownloadHandlerTexture)wwwT.downloadHandler).texture;
                    {
                        latTrailerPic = Sprite.Create(myTexture, new Rect(0, 0, myTexture.width, myTexture.height), new Vector2(0.5f, 0.5f));
                        trailerButton.Reload();
                    }
                }
            }

            downloadPercentage = 100;
            // SetStateWithOnlineData and RefreshButtons treat Version(-1,0,0f,0) as "no online
            // version".
            onlineVersion = Version.CreateFromFullNumber(onlineVersionString);
            
            // Retreive size of update file
            if (!string.IsNullOrEmpty(updateURL) && updateURL != "cl.fr")
            {
                UnityWebRequest req = new UnityWebRequest(updateURL);
                req.method = "HEAD";
                req.SendWebRequest(); // Sending request
                yield return new WaitUntil(()=> req.isDone); // Wait until the request is received
                Debug.Log("Size request responseCode: " + req.responseCode);
                // An HTTP error status clears updateURL, so the game shows as unavailable or
                // without an update instead of starting a download that would fail.
                if (req.responseCode >= 400) // Check HTTP code
                {
                    Debug.Log(req.responseCode + " error on url: " + updateURL);
                    updateURL = "";
                    downloadSize = 0;
                }
                else
                {
                    // A missing or unparsable header makes TryParse write 0, meaning unknown size.
                    // DownloadRoutine tries again to read it.
                    int.TryParse(req.GetResponseHeader("Content-Length"), out downloadSize); // Retreive the size header
                }
            }
            else
                downloadSize = 0;

            // These flags are set only on the success path, just before the state is chosen from
            // the fetched data.
            isConnected = true;
            dataDownloaded = true;
            checkDone = true;
            SetStateWithOnlineData();
        }
    }

    /// <summary>
    /// Called from StateDownloading and from Update while the state is Downloading. The "cl.fr"
    /// value opens a web page and resets. An empty URL reinitializes and then forces Unavailable;
    /// this comes after Initialize because Initialize sets Connecting. Repeated calls while
    /// downloadingSetup is set are ignored.
    /// </summary>
    private void DownloadUpdate()
    {
        if (updateURL == "cl.fr")
        {
            Application.OpenURL("http://" + (Localization.language == "fr" ? "www" : "en") + ".fansite.example/ifscl/download.cl");
            CancelDownload();
            return;
        }
        if (updateURL.Trim() == "")
        {
            Initialize();
            state = State.Unavailable;
            return;
        }
        if (downloadingSetup)
        {
            Debug.LogWarning("Download called more than once");
            return;
        }
        downloadingSetup = true;
        Debug.Log("Starting download from: " + updateURL + "\nto: " + zipPath);
        StartCoroutine(DownloadRoutine(updateURL, zipPath));
    }
    
    /// <summary>
    /// Streams the response straight into the zip file and updates bytes, percent and remaining
    /// time each frame. After the request ends it waits two seconds, reads the final counters
    /// again, and checks in order: HTTP status not 200, transport error, size mismatch. Only a
    /// clean result moves to Installing, which Update picks up to run Install.
    /// </summary>
    public System.Collections.IEnumerator DownloadRoutine(string url, string path)
    {
        UnityWebRequest req = new UnityWebRequest(url);
        downloadUWR = req;
        req.downloadHandler = new DownloadHandlerFile(path); // Set DownloadHandlerFile to the write directly in the file without consuming RAM
        downloadStart = System.DateTime.Now;
        req.SendWebRequest(); // Sending request
        while (!req.isDone)
        {
            downloadBytes = (int)req.downloadedBytes; // Downloaded bytes
            downloadPercentage = (int)(req.downloadProgress * 100); // Downloaded ratio
            if (downloadSize == 0) // If the downloaded size isn't indicated in the HTTP header, it refreshes it
            {
                int.TryParse(req.GetResponseHeader("Content-Length"), out downloadSize);
            }
            CalculateRemainingTime(); // It calculates the download remaining time
            yield return null;
        }
        yield return new WaitForSeconds(2);

        downloadBytes = (int)req.downloadedBytes; // Downloaded bytes
        downloadPercentage = (int)(req.downloadProgress * 100); // Downloaded ratio
        if (downloadSize == 0) // If the downloaded size isn't indicated in the HTTP header, it refreshes it
        {
            int.TryParse(req.GetResponseHeader("Content-Length"), out downloadSize);
        }
        Debug.Log("Download finished at: " + downloadPercentage + "% " + (downloadBytes / 1048576) + "MB (" + downloadBytes + " bytes) / " + (downloadSize / 1048576) + "MB (" + downloadSize + " bytes) after " + (System.DateTime.Now - downloadStart).ToHMSString());
        if (req.responseCode != 200) // Verification of server HTTP response
        {
            errorCode = req.responseCode.ToString();
            state = State.Error;
            Debug.LogError("The HTTP request returned an error code: " + req.responseCode);
            yield break;
        }
        else if (!string.IsNullOrEmpty(req.error))
        {
            errorCode = req.error;
            state = State.Error;
            Debug.LogError("Error on downloading setup:\n" + req.error);
            yield break;
        }
        else if (downloadBytes != downloadSize && downloadSize != 0)
        {
            state = State.Error;
            PopupsManager.Dialog.Show(DialogPopup.Type.Info, "downloadIncomplete");
            Debug.LogError("Downloaded zip file is incomplete. The download was interrupted for an unknown reason before finishing."); // The server responded but the file is uncompleted
            yield break;
        }
        else
        {
            Debug.Log("Download completed");
            downloadPercentage = 100;
            installStart = DateTime.Now;
            StateInstalling();
            Debug.Log("Downloading finished: bytes written: " + (downloadBytes / 1048576) + "MB (" + downloadBytes + " bytes) / " + (downloadSize / 1048576) + "MB (" + downloadSize + " bytes)");
        }
        // The error paths leave this flag set, with the state at Error. Initialize clears both.
        downloadingSetup = false; // Setup download is finished
    }

    /// <summary>
    /// Extrapolates linearly: remaining = elapsed × size / bytes − elapsed. With 20 s elapsed and
    /// 10 MB of 50 MB received, 20×50/10 − 20 = 80 s. Up to 5% the result is zero.
    /// </summary>
    public void CalculateRemainingTime()
    {
        if (downloadPercentage > 5)
        {
            double elapsedSeconds = (DateTime.Now - downloadStart).TotalSeconds;
            double remainingSeconds = elapsedSeconds * downloadSize / downloadBytes - elapsedSeconds;
            timeRemaining = TimeSpan.FromSeconds(remainingSeconds);
        }
        else
            timeRemaining = new TimeSpan();
    }

    /// <summary>
    /// Runs through StartCoroutineAsync and switches between the main thread (JumpToUnity) and a
    /// background thread (JumpBack). Popups, state and Unity objects are used after JumpToUnity;
    /// the password check and extraction run after JumpBack. Sequence: wait for the game to exit,
    /// confirm the zip exists, move the game to "_old", verify the zip, get the password, extract,
    /// delete "_old" and the zip, mark Downloaded, and reread the local version and icons.
    /// </summary>
    private IEnumerator Install()
    {
        yield return Ninja.JumpToUnity;
        Debug.Log("Installation coroutine started");

        downloadBytes = 0;
        downloadSize = 0;
        timeRemaining = new TimeSpan();
        downloadPercentage = 0;

        // The install waits until the game has exited. The dialog's action resets through
        // CancelDownload.
        if (isPlaying)
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.InstallFinish, CancelDownload);
            yield return new WaitWhile(() => isPlaying);
            PopupsManager.Dialog.Show(DialogPopup.Type.WaitCloseGame, "");
        }

        bool checkPassed = false;
        string zip = zipPath;
        string pathSave = gamePath;
        Debug.Log("Installation started\nZip path: " + zip + "\nGame path: " + pathSave);

        // Security check
        if (!CheckFile(zip))
        {
            state = State.Error;
            Debug.LogError("Installation error: no zip file saved");
            installationLaunched = false;
            StartCoroutine(getVersion());
            StartCoroutine(updateIcon());
            yield break;
        }

        CheckDir(pathSave);
        // A backup left by an earlier run is removed first, because Directory.Move can't move onto
        // an existing "_old".
        if(Directory.Exists(gamePath + "_old"))
        {
            try
            {
                Directory.Delete(gamePath + "_old", true);
            }
            catch(Exception e)
            {
                state = State.Error;
                Debug.LogError(gamePath + "_old\ndeletion error (installation startup):\n" + e.Message);
                installationLaunched = false;
                StartCoroutine(getVersion());
                StartCoroutine(updateIcon());
                yield break;
            }
        }
        // Directory.Move throws IOException while files are locked. The move is retried once per
        // frame until it succeeds.
        while (!checkPassed)
        {
            if (Directory.Exists(gamePath))
            {
                try
                {
                    checkPassed = true;
                    Directory.Move(gamePath, gamePath + "_old");
                }
                catch(IOException e)
                {
                    checkPassed = false;
                    Debug.Log("Exception when moving game to reversion path: assuming game in use: " + e.Message);
                }
                if (!checkPassed)
                    yield return new WaitForEndOfFrame();
            }
            else
                checkPassed = true;
        }
        PopupsManager.Dialog.Cancel();

        // CheckZip may throw on a damaged archive, which is treated like a failed check. The
        // "_old" backup is then moved back.
        bool zipChecked;
        try
        {
            zipChecked = ZipFile.CheckZip(zip);
        }
        catch(ZipException)
        {
            zipChecked = false;
        }
        if (!zipChecked)
        {
            if (Directory.Exists(gamePath + "_old"))
                Directory.Move(gamePath + "_old", gamePath);
            state = State.Error;
            Debug.LogError("Installation error: downloaded zip is empty");
            installationLaunched = false;
            StartCoroutine(getVersion());
            StartCoroutine(updateIcon());
            yield break;
        }

        yield return new WaitForEndOfFrame();

        yield return Ninja.JumpBack;
        bool passOK = true;
        // Starting from null first tries the archive with no password. On failure the prompt is
        // shown on the main thread (the flag marks a retry), pass is set to "", and the loop waits
        // until PassCheck stores a non-empty value. That value is then checked again on the
        // background thread, so the loop ends only with a working password or when the coroutine
        // is stopped.
        pass = null;
        do{
            if(!ZipUtil.CheckPass(zip, pass))
            {
                yield return Ninja.JumpToUnity;
                PopupsManager.Password.Show(this, !passOK);
                pass = "";
                passOK = false;
                yield return new WaitWhile(()=>pass=="");
                yield return Ninja.JumpBack;
            }
            else
            {
                passOK = true;
            }
        }while(!passOK);

        // Hopping to the main thread for one frame and back lets the UI update before the blocking
        // extraction starts.
        yield return Ninja.JumpToUnity;
        yield return new WaitForEndOfFrame();
        yield return Ninja.JumpBack;

        // Extraction runs inside the lock so CancelInstallation can wait on it.
        // UpdateInstallProgress runs for each entry and cancels once installationLaunched becomes
        // false.
        lock (extraction)
            ZipUtil.UnzipWithPass(zip, pathSave, pass, UpdateInstallProgress);

        yield return Ninja.JumpToUnity;
        // Cleanup failures after extraction are only logged, and the install still counts as
        // finished.
        if(Directory.Exists(gamePath + "_old"))
        {
            try
            {
                Directory.Delete(gamePath + "_old", true);
            }
            catch(Exception e)
            {
                Debug.LogError(gamePath + "_old deletion error (installation finished):\n" + e.Message);
            }
        }
        try
        {
            File.Delete(zipPath);
        }
        catch(Exception e)
        {
            Debug.LogError(zipPath + " deletion error (installation finished):\n" + e.Message);
        }

        // Analytics gestion
        string s = "New installation";
        AnalyticsResult analyticsResult = Analytics.CustomEvent(s);
        Debug.Log("Analytics event \"" + s + "\" sent. Result: " + analyticsResult.ToString());

        StateDownloaded();
        installationLaunched = false;
        StartCoroutine(getVersion());
        StartCoroutine(updateIcon());
        Debug.Log("Installation finished after " + (System.DateTime.Now - installStart).ToHMSString());
    }

    /// <summary>
    /// Runs on the extraction thread. e.Cancel is reassigned on every event, so clearing
    /// installationLaunched stops extraction at the next event. Progress is written to the
    /// thread-safe field: 30 of 120 entries gives 25. At 0 entries the result is 0, which Update
    /// ignores.
    /// </summary>
    public void UpdateInstallProgress(object sender, ExtractProgressEventArgs e)
    {
        e.Cancel = !installationLaunched;
        if (e.EventType == ZipProgressEventType.Extracting_BeforeExtractEntry)
        {
            downloadPercentage_threadSafe = (int)(e.EntriesExtracted*1f / e.EntriesTotal * 100); // Extraction ratio
        }
    }

    private IEnumerator getVersion()
    {
        string dataFile = ("file:///" + saLoc + Decrypt.Destlit("jjntJ")).Replace("\\", "/");
        UnityWebRequest www = new UnityWebRequest(dataFile + Decrypt.Destlit(" o{a"));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SendWebRequest();
        yield return new WaitUntil(()=>www.isDone);
        if (www.responseCode == 404)
        {
            www = new UnityWebRequest(dataFile + Decrypt.Destlit(" \u007Fba"));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SendWebRequest();
            yield return new WaitUntil(()=>www.isDone);
            if(www.responseCode == 404)
            {
                state = State.Uninstalled;
                yield break;
            }
        }

        currentVersion = Version.CreateFromFullNumber(www.downloadHandler.text.Replace("\n", "."));
    }

    /// <summary>
    /// Looks for an icon image and a title image in the data folder, each with a second file name
    /// to try. A missing image keeps the bundled sprite. A found image is decoded into a new
    /// texture and turned into a sprite using the pivot of the target Image's RectTransform.
    /// </summary>
    private IEnumerator updateIcon()
    {
        bool icon = true;
        bool title = true;
        string dataFile = ("file:///" + saLoc + Decrypt.Destlit("jjnt")).Replace("\\", "/");
        UnityWebRequest www = new UnityWebRequest(dataFile + Decrypt.Destlit("G%~th"));
        www.downloadHandler = new DownloadHandlerTexture();
        www.SendWebRequest();
        yield return new WaitUntil(()=>www.isDone);
        if (www.responseCode == 404)
        {
            www = new UnityWebRequest(dataFile + Decrypt.Destlit("G%j{{"));
            www.downloadHandler = new DownloadHandlerTexture();
            www.SendWebRequest();
            yield return new WaitUntil(() => www.isDone);
            if (www.responseCode == 404)
            {
                overrideIcon = iconImage.sprite;
                icon = false;
            }
        }

        UnityWebRequest www2 = new UnityWebRequest(dataFile + Decrypt.Destlit("Z%~th"));
        www2.downloadHandler = new DownloadHandlerTexture();
        www2.SendWebRequest();
        yield return new WaitUntil(()=>www2.isDone);
        if (www2.responseCode == 404)
        {
            www2 = new UnityWebRequest(dataFile + Decrypt.Destlit("Z%j{{"));
            www2.downloadHandler = new DownloadHandlerTexture();
            www2.SendWebRequest();
            yield return new WaitUntil(()=>www2.isDone);
            if (www2.responseCode == 404)
            {
                overrideTitle = titleImage.sprite;
                title = false;
            }
        }

        if(icon && www!=null)
        {
            var myTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            Texture2D target = null;
            if (myTexture != null)
            {
                // LoadImage replaces the texture's size and format with those of the file bytes.
                // The constructor arguments only create the object it loads into.
                target = new Texture2D(myTexture.width, myTexture.height, myTexture.format, true);
                target.LoadImage(www.downloadHandler.data);
            }
            if (target != null)
            {
                overrideIcon = Sprite.Create(target, new Rect(0, 0, target.width, target.height), iconImage.GetComponent<RectTransform>().pivot);
                iconImage.sprite = overrideIcon;
            }
        }
        if(title && www2!=null)
        {
            var myTexture = ((DownloadHandlerTexture)www2.downloadHandler).texture;
            Texture2D target = null;
            if (myTexture != null)
            {
                target = new Texture2D(myTexture.width, myTexture.height, myTexture.format, true);
                target.LoadImage(www2.downloadHandler.data);
            }
            if (target != null)
            {
                overrideTitle = Sprite.Create(target, new Rect(0, 0, target.width, target.height), titleImage.GetComponent<RectTransform>().pivot);
                titleImage.sprite = overrideTitle;
            }
        }
    }

    /// <summary>
    /// Initialize is skipped only when the online check has already completed.
    /// </summary>
    void Start()
    {
        if (!checkDone)
            Initialize();
        refreshText = refreshButton.GetComponentInChildren<TMP_Text>();
        playText = playButton.GetComponentInChildren<TMP_Text>();
        UpdateTranslations();

        refreshButton.gameObject.SetActive(false);

        // From here on, every state assignment refreshes the option buttons.
        updateStateCallback.AddListener((s) =>
        {
            RefreshButtons();
        });

        WindowManager.CanClose(this);
        if(DiscordRichPresence.instance!=null)
            DiscordRichPresence.instance.RegisterManager(this);
    }

    public void UpdateTranslations()
    {
        refreshText.text = Localization.getPatchkit("refresh");
        playText.text = Localization.getPatchkit("play");
        optionsCarrousel.UpdateTranslations();
    }

    /// <summary>
    /// Full reset: it stops every coroutine on this component, aborts the download request, clears
    /// all flags and starts the checks again. The local version and icons load only for an
    /// installed game; otherwise the bundled icons come back. A leftover zip and "_old" folder are
    /// then deleted.
    /// </summary>
    public void Initialize()
    {
        StopAllCoroutines();
        if (downloadUWR != null)
            downloadUWR.Abort();
        checkDone = dataDownloaded = downloadingSetup = installationLaunched = false;
        isConnected = true;
        downloadPercentage = 0;
        state = UpdaterManager.State.Connecting;
        updateURL = "";
        pass = "";
        refreshCountdown = 5;
        refreshButton.gameObject.SetActive(false);
        loadIcon.SetActive(false);
        // With the launcher disabled nothing is fetched, and the state stays Connecting. Update
        // handles that case.
        if (!KolossusVersionManager.launcherDisabled)
        {
            StartCoroutine(getOnlineVersionNumber());
            if (gameInstalled)
            {
                StartCoroutine(getVersion());
                StartCoroutine(updateIcon());
            }
            else
                ReloadDefaultIcons();
        }
        if (File.Exists(zipPath))
            try
            {
                File.Delete(zipPath);
            }
            catch(IOException e) { Debug.LogError(e.Message); }
        if (Directory.Exists(gamePath + "_old"))
            try
            {
                Directory.Delete(gamePath + "_old", true);
            }
            catch(IOException e) { Debug.LogError(e.Message); }
    }

    /// <summary>
    /// Restarts the check only when WindowManager reports that nothing blocks closing.
    /// </summary>
    public void Refresh()
    {
        if(WindowManager.CheckCanClose())
            Initialize();
    }

    /// <summary>
    /// Per-frame state machine. With the launcher disabled, a finished check is reset once and
    /// every option is disabled except uninstall and play, which follow gameInstalled; Initialize
    /// clears checkDone, so this runs once per check.
    /// </summary>
    private void Update()
    {
        if (KolossusVersionManager.launcherDisabled)
        {
            if (checkDone)
            {
                Initialize();
                optionsCarrousel.SwitchInstall(false);
                optionsCarrousel.SwitchUpdate(false);
                optionsCarrousel.SwitchRepair(false);
                optionsCarrousel.SwitchUninstall(gameInstalled);
                playButton.interactable = gameInstalled;
            }
            return;
        }

        // Hands extraction progress from the background thread to the progress bar. The field is
        // zeroed so each value is applied once.
        if (downloadPercentage_threadSafe > 0)
        {
            downloadPercentage = downloadPercentage_threadSafe;
            downloadPercentage_threadSafe = 0;
        }
        
        // Keeps the bar empty in idle or failure states and full in up-to-date states.
        if(downloadPercentage!=0)
        {
            if (state == State.NoConnexion || state == State.Uninstalled || state == State.Unavailable || state == State.Obsolete || state == State.Error)
                downloadPercentage = 0;
        }
        if(downloadPercentage!=100)
        {
            if (state == State.Updated || state == State.Downloaded || state == State.Beta)
                downloadPercentage = 100;
        }

        // NoConnexion returns to Connecting, or re-evaluates once isConnected is true. Connecting
        // waits for the sheet. Uninstalled with no URL becomes Unavailable. Unavailable
        // re-evaluates once the game appears on disk. Downloading starts DownloadUpdate if it
        // isn't running. Installing starts Install once on a background task.
        switch (state)
        {
            case State.NoConnexion:
                if (isConnected)
                {
                    if (!dataDownloaded)
                    {
                        state = State.Connecting;
                    }
                    else
                        SetStateWithOnlineData();
                }
                break;
            case State.Connecting:
                if (!isConnected)
                {
                    state = State.NoConnexion;
                }
                else if (dataDownloaded)
                {
                    SetStateWithOnlineData();
                }
                break;
            case State.Uninstalled:
                if (updateURL == "" && isConnected)
                    state = State.Unavailable;
                break;
            case State.Unavailable:
                if (gameInstalled)
                    SetStateWithOnlineData();
                break;
            case State.Downloading:
                if (!downloadingSetup)
                {
                    DownloadUpdate();
                }
                break;
            case State.Installing:
                if (!installationLaunched)
                {
                    Debug.Log("Requesting installation startup");
                    installationLaunched = true;
                    this.StartCoroutineAsync(Install(), out task);
                }
                break;
            case State.Downloaded:
                break;
            case State.Beta:
                break;
            case State.Error:
                break;
        }

        // In NoConnexion the refresh button appears after the 5-second countdown and stays,
        // because the countdown runs only while the button is hidden. Error shows it at once.
        // Other states hide it and reset the countdown.
        if (state == State.NoConnexion)
        {
            if (!refreshButton.gameObject.activeSelf)
            {
                if (refreshCountdown < 0)
                {
                    refreshButton.gameObject.SetActive(true);
                    refreshCountdown = 5;
                }
                else
                {
                    refreshButton.gameObject.SetActive(false);
                    refreshCountdown -= Time.deltaTime;
                }
            }
        }
        else
        {
            if (state == State.Error)
            {
                refreshButton.gameObject.SetActive(true);
            }
            else
            {
                if (refreshButton.gameObject.activeSelf)
                {
                    refreshButton.gameObject.SetActive(false);
                    refreshCountdown = 5;
                }
            }
        }

        // The loading icon shows only while work is in progress.
        if (state == State.Connecting || state == State.Downloading || state == State.Installing)
        {
            loadIcon.SetActive(true);
        }
        else
        {
            loadIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Checked in this order: a game that is not installed and has no online version or no URL is
    /// Unavailable; otherwise a game that is not installed is Uninstalled. An installed game is
    /// compared by version: a newer local version gives Beta, equal versions give Updated, and a
    /// newer online version gives Obsolete. Online 1.3 against local 1.2 gives Obsolete.
    /// </summary>
    public void SetStateWithOnlineData()
    {
        if ((onlineVersion==new Version(-1,0,0f,0) || updateURL == ""  )&& !gameInstalled)
        {
            state = State.Unavailable;
        }
        else if (!gameInstalled)
        {
            state = State.Uninstalled;
        }
        else if (onlineVersion < currentVersion)
        {
            state = State.Beta;
        }
        else if (onlineVersion == currentVersion)
        {
            state = State.Updated;
        }
        else if (onlineVersion > currentVersion)
        {
            state = State.Obsolete;
        }
        SetDefaultButton();
    }

    /// <summary>
    /// Chooses which option the carrousel shows first. Error, Unavailable and the connection states
    /// keep the current selection.
    /// </summary>
    public void SetDefaultButton()
    {
        RefreshButtons();
        switch (state)
        {
            case State.Uninstalled:
                optionsCarrousel.Set(OptionsCarrousel.INSTALL);
                break;
            case State.Updated:
            case State.Downloaded:
            case State.Beta:
                optionsCarrousel.Set(OptionsCarrousel.UNINSTALL);
                break;
            case State.Obsolete:
                optionsCarrousel.Set(OptionsCarrousel.UPDATE);
                break;
            case State.Downloading:
            case State.Installing:
                optionsCarrousel.Set(OptionsCarrousel.CANCEL);
                break;
            case State.Error:
            case State.Unavailable:
            case State.Connecting:
            case State.NoConnexion:
                break;
        }
    }

    /// <summary>
    /// An update counts as available when an online version is known and the URL is not empty.
    /// Repair is enabled only in Updated, Downloaded, Beta or Error with the game installed. Game
    /// tabs can be switched only when no download or install runs.
    /// </summary>
    public void RefreshButtons()
    {
        bool updateAvailable = !(onlineVersion == new Version(-1, 0, 0f, 0))
            && !(updateURL == "");
        bool installed = gameInstalled;
        optionsCarrousel.SwitchInstall(state == State.Uninstalled
            && !installed
            && updateAvailable);
        optionsCarrousel.SwitchUpdate(state == State.Obsolete
            && updateAvailable);
        optionsCarrousel.SwitchRepair(state != State.NoConnexion
            && state != State.Connecting
            && state != State.Uninstalled
            && state != State.Unavailable
            && state != State.Obsolete
            && state != State.Downloading
            && state != State.Installing
            && installed
            && updateAvailable);
        optionsCarrousel.SwitchUninstall(state != State.Uninstalled
            && state != State.Downloading
            && state != State.Installing
            && installed);
        optionsCarrousel.SwitchCancel(state == State.Downloading
            || state == State.Installing);
        playButton.interactable = state != State.Installing
            && installed;

        GameFolder.Refresh();
        LAPIButton.Refresh();

        gameSwitchTabs.RefreshAvailability(canClose==CanClose.No);
    }

    /// <summary>
    /// Returns an empty string when the game isn't installed.
    /// </summary>
    public string GetGamePath()
    {
        if(gameInstalled)
        {
            return gamePath;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Returns an empty string when the game isn't installed. LAPIPath itself may also be empty.
    /// </summary>
    public string GetPluginsPath()
    {
        if(gameInstalled)
        {
            return LAPIPath;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Launches the exe. If the launcher is configured to close after play and closing is allowed,
    /// it closes; otherwise playing is reported at once instead of waiting for isPlaying to be
    /// polled.
    /// </summary>
    public void Play()
    {
        if (!gameInstalled)
        {
            RefreshButtons();
        }
        else
        {
            Process.Start(exePath);
            if(WindowManager.closeAfterPlay && WindowManager.CheckCanClose())
            {
                WindowManager.Close();
            }
            else
            {
                playStateChangedCallback.Invoke(true);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation first. UninstallChecked then starts the deletion.
    /// </summary>
    public void Uninstall()
    {
        PopupsManager.Dialog.Show(DialogPopup.Type.Uninstall, UninstallChecked);
    }

    public void UninstallChecked()
    {
        StartCoroutine(UninstallCoroutine());
    }

    /// <summary>
    /// Waits for the game to exit, then retries the recursive delete once per frame while files are
    /// locked. The state becomes Uninstalled only after a delete succeeds, and Initialize then
    /// checks again.
    /// </summary>
    public IEnumerator UninstallCoroutine()
    {
        if (isPlaying)
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.UninstallFinish, CancelDownload);
            yield return new WaitWhile(() => isPlaying);
            PopupsManager.Dialog.Show(DialogPopup.Type.WaitCloseGame, "");
        }

        bool deleted = false;
        while (!deleted)
        {
            try
            {
                deleted = true;  
                Directory.Delete(gamePath, true);
                state = State.Uninstalled;
            }
            catch (IOException e)
            {
                deleted = false;
                Debug.Log("Exception when deleting game files: assuming game in use: " + e.Message);
            }
            if (!deleted)
                yield return new WaitForEndOfFrame();
        }
        PopupsManager.Dialog.Cancel();
        Initialize();
    }

    public void UpdateInternet()
    {
        WindowManager.CallRefresh();
    }

    #region Utility functions
    /// <summary>
    /// Creates the parent directory of path, not path itself. Returns false when the parent had to
    /// be created.
    /// </summary>
    public static bool CheckDir(string path)
    {
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ensures the parent directory exists. A missing file is created empty and reported as false.
    /// </summary>
    public static bool CheckFile(string path)
    {
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }
        if (!File.Exists(path))
        {
            File.CreateText(path).Close();
            return false;
        }
        return true;
    }
    #endregion

    #region Debug functions
    /// <summary>
    /// Receives the password prompt input. A non-empty value releases the wait in Install.
    /// </summary>
    public void PassCheck(string input)
    {
        pass = input;
    }
    #endregion

    #region Interface buttons functions

    /// <summary>
    /// Rolls back an install: it deletes the zip and the partly extracted game folder, then moves
    /// "_old" back as the game. The game folder must be gone before "_old" can take its name. Each
    /// step only logs its IOException.
    /// </summary>
    public void CancelPassword()
    {
        if (File.Exists(zipPath))
            try
            {
                File.Delete(zipPath);
            }
            catch(IOException e) { Debug.LogError(e.Message);  }
        if (Directory.Exists(gamePath))
            try
            {
                Directory.Delete(gamePath, true);
            }
            catch(IOException e) { Debug.LogError(e.Message);  }
        if (Directory.Exists(gamePath + "_old"))
            try
            {
                Directory.Move(gamePath + "_old", gamePath);
            }
            catch(IOException e) { Debug.LogError(e.Message); }
        installationLaunched = false;
        Initialize();
    }

    /// <summary>
    /// Picks the confirmation dialog from the current operation. Outside a download or install it
    /// shows the Nothing type with no action.
    /// </summary>
    public void Cancel()
    {
        DialogPopup.Type cancel = DialogPopup.Type.Nothing;
        UnityEngine.Events.UnityAction a = null;
        if(canClose == CanClose.Download)
        {
            cancel = DialogPopup.Type.CancelDownload;
            a = CancelDownload;
        }
        else
        {
            if (canClose == CanClose.Install)
            {
                cancel = DialogPopup.Type.CancelInstall;
                a = CancelInstallation;
            }
        }
        PopupsManager.Dialog.Show(cancel, a);
    }

    /// <summary>
    /// After the request is aborted, Initialize deletes the partial zip.
    /// </summary>
    public void CancelDownload()
    {
        StopAllCoroutines();
        if (downloadUWR != null)
            downloadUWR.Abort();
        Initialize();
    }

    /// <summary>
    /// Stops the install coroutine, waits for extraction to finish, and rolls back through
    /// CancelPassword.
    /// </summary>
    public void CancelInstallation()
    {
        StopAllCoroutines();
        installationLaunched = false; // stops the extraction; the lock waits for it before the previous install is restored
        lock (extraction) { }
        CancelPassword();
    }

    #endregion

    #region State side effect
    /// <summary>
    /// The state is set first, so canClose already reports Download when DownloadUpdate runs.
    /// </summary>
    public void StateDownloading()
    {
        state = State.Downloading;
        DownloadUpdate();
    }

    /// <summary>
    /// Update sees Installing on its next frame and starts Install.
    /// </summary>
    public void StateInstalling()
    {
        state = State.Installing;
    }

    public void StateDownloaded()
    {
        state = State.Downloaded;
        SetDefaultButton();
    }
    #endregion

    #region Class declarations
    /// <summary>
    /// Serializable subclasses of UnityEvent so listeners can be assigned in the Inspector.
    /// </summary>
    [System.Serializable] public class StateEvent : UnityEngine.Events.UnityEvent<UpdaterManager.State> { }
    [System.Serializable] public class BoolEvent : UnityEngine.Events.UnityEvent<bool> { }

    public enum CanClose { No = 0, Download = 1, Install = 2 }
    public enum State { NoConnexion = 0, Connecting = 1, Unavailable = 2, Uninstalled = 3, Updated = 4, Obsolete = 5, Downloading = 6, Installing = 7, Downloaded = 8, Beta = 9, Error = 10 }
    #endregion
}
