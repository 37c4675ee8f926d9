using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the game's folder, or its plugins folder; usable only while there is one.
/// </summary>
public class SideButton : MonoBehaviour
{
    public UpdaterManager manager;
    public bool pluginsFolder;

    private string path = "";

    public void Refresh()
    {
        path = pluginsFolder ? manager.GetPluginsPath() : manager.GetGamePath();
        GetComponent<Button>().interactable = path != "";
    }

    public void Open()
    {
        Application.OpenURL("file://" + path);
    }
}
