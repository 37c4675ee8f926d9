using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's options (install, update, repair, uninstall, cancel): each shown as its switch
/// says, the one Set names offered first.
/// </summary>
public class OptionsCarrousel : MonoBehaviour
{
    public const int INSTALL = 0;
    public const int UPDATE = 1;
    public const int UNINSTALL = 3;
    public const int CANCEL = 4;
    private const int REPAIR = 2;
    private static readonly string[] keys = { "install", "update", "repair", "uninstall", "cancel" };

    /// <summary>
    /// In the order of keys; the scene wires their clicks.
    /// </summary>
    public Button[] options = new Button[5];
    public int selected = INSTALL;

    public void Set(int option)
    {
        selected = option;
    }

    public void SwitchInstall(bool on) { options[INSTALL].gameObject.SetActive(on); }
    public void SwitchUpdate(bool on) { options[UPDATE].gameObject.SetActive(on); }
    public void SwitchRepair(bool on) { options[REPAIR].gameObject.SetActive(on); }
    public void SwitchUninstall(bool on) { options[UNINSTALL].gameObject.SetActive(on); }
    public void SwitchCancel(bool on) { options[CANCEL].gameObject.SetActive(on); }

    public void UpdateTranslations()
    {
        for (int i = 0; i < options.Length; i++)
            options[i].GetComponentInChildren<TMP_Text>().text = Localization.getPatchkit(keys[i]);
    }
}
