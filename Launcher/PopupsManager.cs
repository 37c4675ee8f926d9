using UnityEngine;

/// <summary>
/// Gives every screen the scene's dialog and password popup.
/// </summary>
public class PopupsManager : MonoBehaviour
{
    public static DialogPopup Dialog;
    public static PasswordPopup Password;

    public DialogPopup dialog;
    public PasswordPopup password;

    private void Awake()
    {
        Dialog = dialog;
        Password = password;
    }
}
