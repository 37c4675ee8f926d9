/*
 * Shows one dialog at a time. Each Show first empties the last one through Cancel, takes the title
 * and text keys and the built-in buttons from the type, and adds the caller's option buttons. It
 * then resolves every text and activates the popup. Built-in buttons run Cancel before their
 * action, so the dialog is already shut when the action runs. Option buttons keep the caller's own
 * event and close only when asked.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The launcher's dialog: each type takes its texts and buttons from Patchkit.
/// </summary>
public class DialogPopup : MonoBehaviour
{
    public enum Type { Nothing, Info, Uninstall, UninstallFinish, InstallFinish, WaitCloseGame, CancelDownload, CancelInstall, QuitDownload, QuitInstall }

    public static Color green = new Color32(46, 160, 67, 255);
    static Color grey = new Color32(90, 90, 90, 255);

    public TMP_Text title;
    public TMP_Text text;
    public Transform buttons;

    public void Show(Type type, UnityAction action)
    {
        // Passes no text, so Info shows an empty body while every other type sets its own key.
        Show(type, null, action);
    }

    /// <summary>
    /// A text that starts with "untranslated_" shows as written, any other is a Patchkit key;
    /// the action runs on the answer that goes ahead.
    /// </summary>
    public void Show(Type type, string text = null, UnityAction action = null, params OptionButton[] options)
    {
        // Clearing first keeps buttons of an earlier Show from stacking with the new ones; Nothing
        // returns right after, which just hides the dialog.
        Cancel();
        string titleKey = "";
        string textKey = text;
        switch (type)
        {
            case Type.Nothing:
                return;
            case Type.Info:
                AddButton("ok", green, action);
                break;
            case Type.Uninstall:
                textKey = "uninstallCheck";
                AddButton("yes", green, action);
                AddButton("no", grey, null);
                break;
            case Type.UninstallFinish:
            case Type.InstallFinish:
                textKey = type == Type.InstallFinish ? "installFinish" : "uninstallFinish";
                AddButton("cancel", grey, action);
                break;
            case Type.WaitCloseGame:
                textKey = "waitingCloseGame";
                break;
            case Type.CancelDownload:
            case Type.CancelInstall:
                textKey = type == Type.CancelDownload ? "cancelDownload" : "cancelInstall";
                AddButton("yes", green, action);
                AddButton("no", grey, null);
                break;
            case Type.QuitDownload:
            case Type.QuitInstall:
                titleKey = "quitQuestion";
                textKey = type == Type.QuitDownload ? "quitDownloadingMSG" : "quitInstallingMSG";
                // The quit answer runs WindowManager.CloseConfirmed, not the given action.
                AddButton("quit", green, WindowManager.CloseConfirmed);
                AddButton("cancel", grey, null);
                break;
        }
        foreach (OptionButton option in options)
        {
            string label = Text(option.text);
            // Example: "untranslated_open folder" resolves to "open folder" and shows as "Open
            // folder".
            if (option.textMode == OptionButton.TextMode.FirstToUpper && label.Length > 0)
                label = char.ToUpper(label[0]) + label.Substring(1);
            // The label also becomes the object's name, so the button can be clicked by it.
            Button button = buttons.AddButton(label, label);
            button.GetComponent<Image>().color = option.color;
            // The button takes the caller's event itself, so Cancel, added after the caller's
            // listeners, runs last; an option action that calls Show again would be closed at
            // once.
            button.onClick = option.onClick;
            if (option.closeOnClick)
                button.onClick.AddListener(Cancel);
        }
        title.text = Text(titleKey);
        this.text.text = Text(textKey);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the dialog.
    /// </summary>
    public void Cancel()
    {
        gameObject.SetActive(false);
        foreach (Button button in buttons.GetComponentsInChildren<Button>())
            DestroyImmediate(button.gameObject);
    }

    private void AddButton(string key, Color color, UnityAction action)
    {
        Button button = buttons.AddButton(key, Localization.getPatchkit(key));
        button.GetComponent<Image>().color = color;
        // Cancel goes in before action, so an action that opens another dialog is not closed by
        // the same click.
        button.onClick.AddListener(Cancel);
        if (action != null)
            button.onClick.AddListener(action);
    }

    private static string Text(string text)
    {
        if (string.IsNullOrEmpty(text))
            return "";
        if (text.StartsWith("untranslated_"))
            return text.Substring("untranslated_".Length);
        return Localization.getPatchkit(text);
    }
}
