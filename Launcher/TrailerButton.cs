using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the latest trailer's picture; a click opens the trailer.
/// </summary>
public class TrailerButton : MonoBehaviour
{
    public UpdaterManager manager;

    public void Reload()
    {
        GetComponent<Image>().sprite = manager.latTrailerPic;
    }

    public void Open()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=" + manager.latTrailerID + "&list=" + manager.trailerListID);
    }
}
