/*
 * Sends the manager's long game name and an activity text to DiscordClient whenever the manager's
 * state or play status changes.
 */
using UnityEngine;

/// <summary>
/// Tells the Discord client what the launcher is doing with each game.
/// </summary>
public class DiscordRichPresence : MonoBehaviour
{
    public static DiscordRichPresence instance;

    public bool displayPlayingInfo = true;

    private void Awake()
    {
        instance = this;
    }

    public void RegisterManager(UpdaterManager manager)
    {
        manager.updateStateCallback.AddListener(s => Send(manager, false));
        manager.playStateChangedCallback.AddListener(playing => Send(manager, playing));
        // One send at registration sets the presence before any change.
        Send(manager, false);
    }

    private void Send(UpdaterManager manager, bool playing)
    {
        string doing = "";
        // Playing wins when it may be shown; otherwise downloading or installing gives one text,
        // and any other state gives an empty one.
        if (playing && displayPlayingInfo)
            doing = Localization.getPatchkit("discordRPC_playing");
        else if (manager.state == UpdaterManager.State.Downloading || manager.state == UpdaterManager.State.Installing)
            doing = Localization.getPatchkit("discordRPC_down");
        DiscordClient.SetPresence(manager.gameNameLong, doing);
    }
}
