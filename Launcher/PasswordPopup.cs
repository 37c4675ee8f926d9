using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks for the password of a protected zip: check hands the typed text to the manager, cancel
/// gives up the installation.
/// </summary>
public class PasswordPopup : MonoBehaviour
{
    public TMP_Text title;
    public TMP_Text error;
    public TMP_InputField input;
    public Button check;
    public Button cancel;

    private UpdaterManager manager;

    public void Show(UpdaterManager manager, bool error)
    {
        this.manager = manager;
        title.text = Localization.getPatchkit("passwordAsk");
        this.error.text = error ? Localization.getPatchkit("passwordErr") : "";
        input.text = "";
        check.GetComponentInChildren<TMP_Text>().text = Localization.getPatchkit("passwordCheck");
        cancel.GetComponentInChildren<TMP_Text>().text = Localization.getPatchkit("cancel");
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes once the installation that asked is over or cancelled.
    /// </summary>
    private void Update()
    {
        if (manager != null && manager.state != UpdaterManager.State.Installing)
            gameObject.SetActive(false);
    }

    public void Check()
    {
        // An empty answer is no answer: the manager would go on waiting with no popup left.
        if (input.text == "")
            return;
        gameObject.SetActive(false);
        manager.PassCheck(input.text);
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
        manager.CancelPassword();
    }
}
