/*
 * Carries what DialogPopup.Show needs for one extra button: text, color, click event, label
 * casing, and whether a click also closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An extra button of a dialog.
/// </summary>
public class OptionButton
{
    public enum TextMode { FirstToUpper }

    public string text;
    public Color color;
    public Button.ButtonClickedEvent onClick;
    public TextMode textMode;
    public bool closeOnClick;

    public OptionButton(string text, Color color, Button.ButtonClickedEvent onClick, TextMode textMode, bool closeOnClick)
    {
        this.text = text;
        this.color = color;
        this.onClick = onClick;
        this.textMode = textMode;
        this.closeOnClick = closeOnClick;
    }
}
