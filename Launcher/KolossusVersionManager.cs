using UnityEngine;

/// <summary>
/// The launcher's own version: while it updates itself the launcher may not close; a launcher
/// too old to be supported is disabled.
/// </summary>
public class KolossusVersionManager : MonoBehaviour
{
    public static KolossusVersionManager instance;
    public static bool launcherDisabled = false;

    public bool canClose = true;
    public bool downloadingSetup = false;

    private void Awake()
    {
        instance = this;
    }

    public void CancelDownload()
    {
        downloadingSetup = false;
        canClose = true;
    }
}
