/*
 * Shows the state of a linked UpdaterManager as text on a TextMeshPro component. The
 * expression-bodied properties read the manager again on each access and round sizes to one
 * decimal. Start subscribes to the manager's state and download-data callbacks, so every change
 * redraws the whole text. UpdateText picks one localized message per state, and DownloadData
 * builds the progress line in monospace runs so changing digits keep their width.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class UpdaterTextController : MonoBehaviour
{
    /// <summary>
    /// Rounding to one decimal: 3.14159 times 10 is 31.4159, which rounds to 31, and dividing by 10
    /// gives 3.1.
    /// </summary>
    private const float sensitivity = 10f;

    public Version currentVersion => linkedManager.currentVersion;
    public Version onlineVersion => linkedManager.onlineVersion;
    float downloadPercentage => linkedManager.downloadPercentage;
    float roundedPercentage => Mathf.Round(downloadPercentage * sensitivity) / sensitivity;
    int downloadBytes => linkedManager.downloadBytes;
    /// <summary>
    /// Multiplying the int by the float constant gives a float before the divisions, so 5,500,000
    /// bytes gives 55,000,000 / 1,048,576 = 52.45, rounded to 52, shown as 5.2 MB.
    /// </summary>
    float downloadMBytes => Mathf.Round(downloadBytes * sensitivity / 1024 / 1024) / sensitivity;
    int totalBytes => linkedManager.downloadSize;
    float totalMBytes => Mathf.Round(totalBytes * sensitivity / 1024 / 1024) / sensitivity;
    string errorCode => linkedManager.errorCode;
    TimeSpan timeRemaining => linkedManager.timeRemaining;

    public UpdaterManager linkedManager;

    TMP_Text thisText;

    private void Start()
    {
        thisText = GetComponent<TMP_Text>();

        // Without a TMP_Text the component turns itself off and neither subscribes nor draws.
        if (thisText == null)
        {
            enabled = false;
            return;
        }

        if (linkedManager != null)
        {
            // Both callbacks discard their arguments and redraw everything.
            linkedManager.updateStateCallback.AddListener((s) => UpdateText());
            linkedManager.updateDownloadDataCallback.AddListener(() => UpdateText());
        }

        UpdateText();
    }
    private void UpdateTranslations()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        if (linkedManager == null)
        {
            // With no linked manager, a Game enum with more than one name selects the
            // interrupted-error message, otherwise the no-game message; the contact line is added
            // either way.
            if (Enum.GetNames(typeof(Game)).Length > 1)
                thisText.text = Localization.getPatchkit("managerInterruptedUnknownError");
            else
                thisText.text = Localization.getPatchkit("noGameConnectedError");

            thisText.text += "\n" + Localization.getPatchkit("fatalErrorContactDev");

            return;
        }



        // This value is passed as niceNumber's isPublic argument, so while it is false each
        // version string carries the build suffix whenever the build number is nonzero.
        bool debug = false;

        // The launcher-disabled check comes first and overrides every manager state.
        if (KolossusVersionManager.launcherDisabled)
        {
            thisText.text = Localization.getPatchkit("updateKolossus");
            return;
        }
        switch (linkedManager.state)
        {
            case UpdaterManager.State.NoConnexion:
                // Appends a TMP link with id firewallwarning that wraps a question-mark sprite at
                // 250% size.
                thisText.text = Localization.getPatchkit("noConnexion") + "  <size=250%><link=firewallwarning><sprite=\"QuestionMark\" index=0></link></size>";
                break;
            case UpdaterManager.State.Connecting:
                thisText.text = Localization.getPatchkit("connecting");
                break;
            case UpdaterManager.State.Unavailable:
                thisText.text = Localization.getPatchkit("unavailable");
                break;
            case UpdaterManager.State.Uninstalled:
                // The size suffix appears only when the total is above zero, for example " (5.2
                // MB)".
                thisText.text = Localization.getPatchkit("uninstalled") + " (" + onlineVersion.niceNumber(debug) + ")" + (totalMBytes > 0 ? " (" + string.Format("{0:0.0}", totalMBytes) + " MB)" : "");
                break;
            case UpdaterManager.State.Updated:
                thisText.text = Localization.getPatchkit("updated") + " " + currentVersion.niceNumber(debug);
                break;
            case UpdaterManager.State.Obsolete:
                // The obsoleteCurLat string's {cur} and {lat} placeholders take the current and
                // online versions.
                thisText.text = Localization.getPatchkit("obsolete") + "\n" +
                    Localization.getPatchkit("obsoleteCurLat").Replace("{cur}", currentVersion.niceNumber(debug)).Replace("{lat}", onlineVersion.niceNumber(debug))
                     + (totalMBytes > 0 ? " (" + string.Format("{0:0.0}", totalMBytes) + " MB)" : "");
                break;
            case UpdaterManager.State.Downloading:
                thisText.text = Localization.getPatchkit("downloading") + " " + onlineVersion.niceNumber(debug) + ": " + DownloadData();
                break;
            case UpdaterManager.State.Installing:
                thisText.text = Localization.getPatchkit("installing").Replace("{lat}", onlineVersion.niceNumber(debug))
                    + "\n" + DownloadData();
                break;
            case UpdaterManager.State.Downloaded:
                thisText.text = Localization.getPatchkit("installed") + " (" + onlineVersion.niceNumber(debug) + ")";
                break;
            case UpdaterManager.State.Beta:
                thisText.text = Localization.getPatchkit("beta") + "\n[" + currentVersion.niceNumber(debug) + "]";
                break;
            case UpdaterManager.State.Error:
                thisText.text = Localization.getPatchkit("error") + (!string.IsNullOrEmpty(errorCode) ? " " + errorCode : "");
                break;
        }
    }


    public string DownloadData()
    {
        int monospaceSize = 10;

        // Built with short <ms> markers that are expanded at the end. The percentage uses format
        // 00, so 7.4 gives "07". Downloaded MB appear only above zero, the total only when both
        // values are above zero, and the time only when it is not a zero TimeSpan.
        string output =
            "<ms>" + string.Format("{0:00}", downloadPercentage) + "</ms>%"
            +
            (downloadMBytes > 0
                ? ", <ms>" + string.Format("{0:0.0}", downloadMBytes).Replace(",", "</ms>,<ms>") + "</ms> MB"
                : ""
            )
            +
            (downloadMBytes > 0 && totalMBytes > 0
                ? " / <ms>" + string.Format("{0:0.0}", totalMBytes).Replace(",", "</ms>,<ms>") + "</ms> MB"
                : ""
            )
            +
            (timeRemaining != default(TimeSpan)
                ? " (<ms>" + timeRemaining.ToHMSString().Replace(":", "</ms>:<ms>") + "</ms>)"
                : ""
            );

        output = output.Replace("<ms>", "<mspace=" + monospaceSize + ">").Replace("</ms>", "</mspace>");

        return output;
    }
}

public static class TimeSpanExtensions
{
    /// <summary>
    /// Under an hour this gives minutes and seconds, so 5 min 3 s becomes "05:03". Otherwise whole
    /// hours come first with at least two digits, so 1 h 2 min 3 s becomes "01:02:03".
    /// </summary>
    public static string ToHMSString(this TimeSpan time)
    {
        return
            (time.TotalMinutes < 60
                ? ((int)time.TotalMinutes).ToString("00")
                : ((int)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00")
            )

             + ":" + time.Seconds.ToString("00");
    }
}
