/*
 * Runs the launcher as a fixed-size desktop window through user32 calls. Awake loads two
 * PlayerPrefs settings, hooks Application.wantsToQuit, then computes a centered rectangle and
 * applies it; focus changes reapply it and recolor the background. Quitting is gated: while
 * KolossusVersionManager or any registered UpdaterManager reports it cannot close, a confirmation
 * dialog appears instead, unless Shift is held or CloseConfirmed has cancelled the running work.
 * Each focused frame watches F5 and a minute timer to broadcast Refresh, and OnGUI tracks two
 * ten-key sequences that save or copy the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TMPro;


public class WindowManager : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Minutes between automatic refreshes; Update refreshes on a timer only when this is above
    /// zero.
    /// </summary>
    public static int _autoRefresh = 10; //minutes
    public static int autoRefresh
    {
        get { return _autoRefresh; }
        // Every assignment, including the load in Awake, writes the value back to PlayerPrefs.
        set { _autoRefresh = value; PlayerPrefs.SetInt("AutoRefreshTime", value); }
    }

    private static bool _closeAfterPlay = false;
    public static bool closeAfterPlay
    {
        get { return _closeAfterPlay; }
        set
        {
            _closeAfterPlay = value;

            PlayerPrefs.SetInt("CloseAfterPlay", value ? 1 : 0);

            // Turning the option on also turns off the Discord playing info when an instance
            // exists; turning it off restores nothing.
            if (value && DiscordRichPresence.instance)
                DiscordRichPresence.instance.displayPlayingInfo = false; //max 2 statuses
        }
    }

    public TMP_Text title;
    public TMP_Text credits;
    public Button minimize;
    public Button close;
    public GameObject drag;
    public Image background;

    /// <summary>
    /// Starts as DateTime.MinValue, so with autoRefresh above zero the first focused Update
    /// refreshes at once.
    /// </summary>
    static DateTime lastRefresh;
    public static bool windowHasFocus { get; private set; } = true;
    /// <summary>
    /// Set only by CloseConfirmed and never cleared; once set, the close checks are bypassed.
    /// </summary>
    static bool skipCanClose;

    #endregion


    /// <summary>
    /// Filled through CanClose and never pruned. CheckCanClose and CantCloseCode read only this
    /// list, while CloseConfirmed searches the scene instead.
    /// </summary>
    static List<UpdaterManager> ums = new List<UpdaterManager>();

    #region Close/Minimize/Info

    /// <summary>
    /// Cancels every running download or installation, then closes
    /// </summary>

    public static void CloseConfirmed()
    {
        // The setup download is cancelled only while it is both downloading and blocking close.
        if (!KolossusVersionManager.instance.canClose && KolossusVersionManager.instance.downloadingSetup)
            KolossusVersionManager.instance.CancelDownload();

        UpdaterManager[] ums = GameObject.FindObjectsOfType<UpdaterManager>();

        foreach (UpdaterManager um in ums)
        {
            // Each blocking manager gets the cancel that matches its reason: Download cancels the
            // download, Install cancels the installation, and any other blocking value calls the
            // general Cancel.
            if (um.canClose != UpdaterManager.CanClose.No)
            {
                if (um.canClose == UpdaterManager.CanClose.Download)
                    um.CancelDownload();
                else if (um.canClose == UpdaterManager.CanClose.Install)
                    um.CancelInstallation();
                else
                    um.Cancel();
            }
        }

        // Setting the flag before Close lets both Close and the wantsToQuit handler CheckQuit
        // pass, so Application.Quit proceeds.
        skipCanClose = true;
        Close();
    }
    /// <summary>
    /// Closes the window, or asks for confirmation if something is still running
    /// </summary>
    public static void Close()
    {
        if (!CheckCanClose() && !Input.GetKey(KeyCode.LeftShift) && !skipCanClose)
        {
            PromptQuitPopup();
            return;
        }

        Application.Quit();
    }

    /// <summary>
    /// Used in minimize button
    /// </summary>
    [DllImport("user32.dll")]
    static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
    [DllImport("user32.dll")]
    static extern IntPtr GetActiveWindow();
    public static void Minimize()
    {
        // Acts on whatever window GetActiveWindow returns for the calling thread.
        ShowWindow(GetActiveWindow(), (int)WindowType.Minimized);
    }

    /// <summary>
    /// Registered on Application.wantsToQuit; returning false cancels the quit and shows the
    /// confirmation dialog instead.
    /// </summary>
    public bool CheckQuit()
    {
        if (!CheckCanClose() && !Input.GetKey(KeyCode.LeftShift) && !skipCanClose)
        {
            PromptQuitPopup();
            return false;
        }

        return true;
    }

    public static void PromptQuitPopup()
    {
        // Only a highest code equal to Download picks the download dialog. Every other code,
        // including 0 when only KolossusVersionManager blocks, picks the install dialog.
        if (CantCloseCode() == (int)UpdaterManager.CanClose.Download)
            PopupsManager.Dialog.Show(DialogPopup.Type.QuitDownload);
        else
            PopupsManager.Dialog.Show(DialogPopup.Type.QuitInstall);
    }

    /* Buttons calling functions */
    #region
    public void CallClose()
    {
        Close();
    }
    public void CallMinimize()
    {
        Minimize();
    }
    public void OpenURL(string _url)
    {
        Application.OpenURL(_url);
    }
    #endregion

    #endregion


    #region Update

    /// <summary>
    /// Adds the manager to the list of tracked managers
    /// </summary>
    /// <param name="um"></param>

    public static void CanClose(UpdaterManager um)
    {
        // Duplicates are ignored, so each manager is checked once.
        if (!ums.Contains(um))
            ums.Add(um);
    }
    public static bool CheckCanClose()
    {
        // Closing is allowed only when KolossusVersionManager allows it and every registered
        // manager reports No.
        bool result = true;

        if (!KolossusVersionManager.instance.canClose)
            result = false;

        foreach (UpdaterManager um in ums)
        {
            if (um.canClose != UpdaterManager.CanClose.No)
                result = false;
        }

        return result;
    }
    public static int CantCloseCode()
    {
        // Returns the largest CanClose value among blocking managers by the enum's numeric order,
        // or 0 when the list is empty or none of them block.
        int result = 0;

        foreach (UpdaterManager um in ums)
        {
            if (um.canClose != UpdaterManager.CanClose.No && um.canClose > (UpdaterManager.CanClose)result)
                result = (int)um.canClose;
        }

        return result;
    }

    public void UpdateTranslations()
    {
        // True only while a Ctrl key and a Shift key are held together, which makes the title
        // include a nonzero build number.
        bool debug = (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift));

        title.text = Localization.getPatchkit("title") + " v." + Version.CreateFromFullNumber(UnityEngine.Application.version).niceNumber(!debug);
        credits.text = Localization.getPatchkit("credits");

        // Toggling the layout group between forced canvas updates makes it lay out the title row
        // again around the new text widths.
        Canvas.ForceUpdateCanvases();
        title.transform.parent.GetComponent<HorizontalLayoutGroup>().enabled = false;
        Canvas.ForceUpdateCanvases();
        title.transform.parent.GetComponent<HorizontalLayoutGroup>().enabled = true;
        Canvas.ForceUpdateCanvases();
    }

    int logPos; //"Up","Up","Down","Down","Left","Right","Left","Right","B","A" -> saves log
    int logPos2; //"Left","Left","Right","Right","Up","Down","Up","Down","A","B" -> copies log
    void OnGUI()
    {
        Event e = Event.current;
        // Only key events that coincide with a key press this frame advance the sequences.
        if (e.isKey && Input.anyKeyDown)
        {
            if (e.keyCode.ToString() != "None") //to avoid shift ctrl and alt buttons
            {
                KeyCode[] code1 =
                {
                    KeyCode.UpArrow,
                    KeyCode.UpArrow,
                    KeyCode.DownArrow,
                    KeyCode.DownArrow,
                    KeyCode.LeftArrow,
                    KeyCode.RightArrow,
                    KeyCode.LeftArrow,
                    KeyCode.RightArrow,
                    KeyCode.B,
                    KeyCode.A
                };
                KeyCode[] code2 =
                {
                    KeyCode.LeftArrow,
                    KeyCode.LeftArrow,
                    KeyCode.RightArrow,
                    KeyCode.RightArrow,
                    KeyCode.UpArrow,
                    KeyCode.DownArrow,
                    KeyCode.UpArrow,
                    KeyCode.DownArrow,
                    KeyCode.A,
                    KeyCode.B
                };

                // A matching key advances the index. A mismatch resets it without counting that
                // key as a new start, so Up, Up, Up leaves the index at 0.
                if (e.keyCode == code1[logPos])
                {
                    logPos++;

                    // After the tenth key the index resets, the log is saved, and an info dialog
                    // offers a button that opens Explorer with the log file selected.
                    if (logPos >= code1.Length)
                    {
                        logPos = 0;
                        Logger.SaveLog();

                        PopupsManager.Dialog.Show(DialogPopup.Type.Info, "untranslated_<b><u>LOG SAVED TO DESKTOP</u></b>" + "\n\nIt is likely that you had an error and the developers told you to do this." +
                            "\n\nPlease contact them through Discord (channel <b>#kolossus</b> at <u><link=\"https://discord.gg/example\">Evdevo's Code Lyoko FanGames server</link></u>)" +
                            "\n\nThe log is in your desktop, in the file <b><u><link=\"process_explorer.exe /select, ''" + Logger.logFilePath + "''\">" + Logger.logFileName + "</link></u></b>.", null,
                            new OptionButton("untranslated_Show file in explorer", DialogPopup.green, Extensions.CreateEvent(new Button.ButtonClickedEvent(), () =>
                            {
                                System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + Logger.logFilePath + "\"");
                            }),
                            OptionButton.TextMode.FirstToUpper, true));
                    }
                }
                else
                {
                    logPos = 0;
                }

                // The two sequences are tracked independently, so one key can advance both.
                if (e.keyCode == code2[logPos2])
                {
                    logPos2++;

                    if (logPos2 >= code1.Length)
                    {
                        logPos2 = 0;
                        // After the tenth key the index resets, the log goes to the clipboard, and
                        // the dialog's button copies it again.
                        Logger.CopyLog();

                        PopupsManager.Dialog.Show(DialogPopup.Type.Info, "untranslated_<b><u>LOG COPIED TO CLIPBOARD</u></b>" + "\n\nIt is likely that you had an error and the developers told you to do this." +
                            "\n\nPlease contact them through Discord (channel <b>#kolossus</b> at <u><link=\"https://discord.gg/example\">Evdevo's Code Lyoko FanGames server</link></u>)" +
                            "\n\nThe log is <b>in your clipboard</b>, you just need to <b>paste it</b> to send it.", null,
                            new OptionButton("untranslated_Copy again", DialogPopup.green, Extensions.CreateEvent(new Button.ButtonClickedEvent(), () =>
                            {
                                Logger.CopyLog();
                            }),
                            OptionButton.TextMode.FirstToUpper, true));
                    }
                }
                else
                {
                    logPos2 = 0;
                }
            }
        }

    }
    void Update()
    {
        // While the window is unfocused nothing here runs, including the timed refresh.
        if (!windowHasFocus)
            return;

        // Pressing or releasing Ctrl or Shift redraws the title, so the build suffix appears or
        // disappears with the key state.
        if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift) ||
            Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl) || Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
            UpdateTranslations();
        // F5 refreshes at once. Otherwise a refresh runs when more than autoRefresh minutes have
        // passed since lastRefresh, for example 10 minutes and one second with the default of 10.
        if (Input.GetKeyDown(KeyCode.F5) || (_autoRefresh > 0 && DateTime.Now.Subtract(lastRefresh) > new TimeSpan(0, autoRefresh, 0)))
        {
            CallRefresh();
        }
    }
    public static void CallRefresh()
    {
        // Stamping the time first restarts the timer for both F5 and timed refreshes.
        lastRefresh = DateTime.Now;

        foreach (var item in FindObjectsOfType<Transform>())
        {
            // Each active GameObject has one Transform, so each gets one Refresh message,
            // delivered to all of its components; objects without a Refresh method are skipped
            // without error.
            item.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // Regaining focus reapplies the window style, position and size; the background is dark
        // grey when focused and near black when not.
        if (focus)
            Setup();

        background.color = focus ? new Color32(53, 53, 53, 255) : new Color32(18, 18, 18, 255);

        windowHasFocus = focus;
    }

    #endregion

    #region Awake & Start

    void Awake()
    {
        // Both settings load through their setters, which write the same values back to
        // PlayerPrefs.
        autoRefresh = PlayerPrefs.GetInt("AutoRefreshTime", 10);
        closeAfterPlay = PlayerPrefs.GetInt("CloseAfterPlay", 0) == 1;

        // Hooked before the window setup, so any quit from then on passes through CheckQuit.
        Application.wantsToQuit += CheckQuit;

        AwakeContinued();
    }
    void Start()
    {
        UpdateTranslations();
    }

    #endregion

    Rect _defaultRect = new Rect();
    public Rect defaultRect
    {
        get
        {
            // An empty Rect marks the value as not yet computed, so the size is worked out once
            // and cached.
            if (_defaultRect == new Rect())
            {
                const int constantWidth = 1024; //Width at 100% scaling
                const int constantHeight = 480; //Height at 100% scaling
                const int PADDING = 80; //Padding at 100% scaling

                int screenWidth = 0;
                int screenHeight = 0;
                Resolution res = Screen.currentResolution;

                if (res.width - PADDING >= constantWidth && res.height - PADDING >= constantHeight) //Resolution is higher than 1024x480 + PADDING
                {
                    int zoom = 1; //There is no scaling
                    // Counts up until a multiple of 1024x480 no longer fits in the screen minus
                    // the 80 padding. For 2560x1440 (2480x1360 usable), zoom 3 fails and steps
                    // back to 2, giving 2048x960.
                    for (zoom = 1; res.width - PADDING >= zoom * constantWidth && res.height - PADDING >= zoom * constantHeight; zoom++) ; //This will always run at least once
                    if (zoom > 1)
                        zoom--; //We pass the 100% resolution, we need to go back by one
                    screenWidth = constantWidth * zoom;
                    screenHeight = constantHeight * zoom;
                }
                else //Resolution is lower than 1024x480
                {
                    int downscale = 1; //There is no scaling
                    // Keeps dividing while both usable dimensions are at most the divided base
                    // size. For 1024x768 (944x688 usable) the height check fails at once, so the
                    // size stays 1024x480.
                    for (downscale = 1; res.width - PADDING <= constantWidth / downscale && res.height - PADDING <= constantHeight / downscale; downscale++) ;
                    screenWidth = constantWidth / downscale;
                    screenHeight = constantHeight / downscale;
                }
                // Centers the window: 2048x960 on a 2560x1440 screen starts at 256, 240.
                _defaultRect = new Rect(res.width / 2 - screenWidth / 2, res.height / 2 - screenHeight / 2, screenWidth, screenHeight);

                Debug.Log("Launcher resolution set to: " + _defaultRect.width + "x" + _defaultRect.height);
            }
            return _defaultRect;
        }
    }

    void AwakeContinued()
    {
        screenRect = defaultRect;

        Setup();
    }

    double GetGlobalProgress()
    {
        // Averages progress over managers that are downloading (their percentage) or installing
        // (counted as 100), so one at 40 and one installing give 70. With neither, 0 divided by 0
        // yields NaN.
        int parts = 0;

        float progress = 0;
        foreach (UpdaterManager um in ums)
        {
            if (um.state == UpdaterManager.State.Downloading)
            {
                parts++;
                progress += um.downloadPercentage;
            }
            else if (um.state == UpdaterManager.State.Installing)
            {
                parts++;
                progress += 100;
            }
        }

        return progress / parts;
    }

    #region Drag Window

    [DllImport("user32.dll")]
    static extern IntPtr SetWindowLong(IntPtr hwnd, int _nIndex, int dwNewLong);
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    Rect screenRect;

    const uint SWP_SHOWWINDOW = 0x0040;
    const int GWL_STYLE = -16;
    // Window has border only, without resizing ability
    const int WS_BORDER = 1;

    private void Setup()
    {
        // Replaces the window style, then moves and sizes the window to screenRect, and sets
        // Unity's windowed resolution to the same size.
        SetWindowLong(GetActiveWindow(), GWL_STYLE, WS_BORDER);
        SetWindowPos(GetActiveWindow(), 0, (int)screenRect.x, (int)screenRect.y, (int)screenRect.width, (int)screenRect.height, SWP_SHOWWINDOW);
        Screen.SetResolution((int)screenRect.width, (int)screenRect.height, false);
    }

    /// <summary>
    /// Flips y because Unity's mouse origin is the bottom-left, while the window rectangle counts
    /// from the top.
    /// </summary>
    Vector2 mousePosition => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
    Vector2 initialMouseDif;
    Vector2 mouseDif;

    public void InitDrag()
    {
        // Stores the drag start; DragWindow measures each later position from it.
        initialMouseDif = mousePosition;
    }
    public void DragWindow()
    {
        mouseDif = mousePosition - initialMouseDif;

        const float scale = 0.5f;

        // The window moves by half the pointer's offset from the start, so a pointer 20 pixels to
        // the right moves it 10.
        screenRect.x += scale * mouseDif.x;
        screenRect.y += scale * mouseDif.y;

        SetWindowPos(GetActiveWindow(), 0, (int)screenRect.x, (int)screenRect.y, (int)screenRect.width, (int)screenRect.height, SWP_SHOWWINDOW);
    }
    public void EndDrag()
    {

    }

    #endregion
}
