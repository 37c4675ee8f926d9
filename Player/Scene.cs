// The launcher's scene as Unity would load it: its GameObjects with the project's components,
// their fields and the buttons' clicks wired to the public methods they stand for.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the components the Player drives and reads, and answers its clicks, typing and screen
/// queries from the objects under root.
/// </summary>
public class Scene
{
    public WindowManager window;
    public UpdaterManager manager;
    public DialogPopup dialog;
    public PasswordPopup password;
    public OptionsCarrousel options;
    public Image progressBar;
    /// <summary>
    /// Click, Type and Screen all search below this object.
    /// </summary>
    readonly GameObject root = new GameObject("Launcher");

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static TMP_Text Text(Transform parent, string name) => Child(parent, name).AddComponent<TMP_Text>();

    static Button Button(Transform parent, string name, string labelKey, UnityEngine.Events.UnityAction onClick)
    {
        // A null labelKey leaves the label empty, so the button is shown and clicked by its object
        // name.
        Button button = parent.AddButton(name, labelKey == null ? "" : Localization.getPatchkit(labelKey));
        button.onClick.AddListener(onClick);
        if (labelKey != null)
            button.GetComponentInChildren<TMP_Text>().gameObject.AddComponent<TranslatedLabel>().key = labelKey;
        return button;
    }

    public static Scene Build()
    {
        var scene = new Scene();
        Transform root = scene.root.transform;
        // Built inactive so that, as in Unity, no Awake runs until the root is activated at the
        // end, once every field below is set.
        scene.root.SetActive(false);

        GameObject services = Child(root, "Services");
        services.AddComponent<KolossusVersionManager>();
        services.AddComponent<DiscordRichPresence>();
        services.AddComponent<Logger>();
        // PopupsManager gets its dialog and password fields further down; its Awake copies them
        // into the statics only at activation.
        PopupsManager popups = services.AddComponent<PopupsManager>();

        GameObject windowObject = Child(root, "Window");
        WindowManager window = scene.window = windowObject.AddComponent<WindowManager>();
        GameObject titleBar = Child(windowObject.transform, "TitleBar");
        titleBar.AddComponent<HorizontalLayoutGroup>();
        window.title = Text(titleBar.transform, "Title");
        window.credits = Text(windowObject.transform, "Credits");
        // With no label key, these are clicked as Minimize and Close.
        window.minimize = Button(windowObject.transform, "Minimize", null, window.CallMinimize);
        window.close = Button(windowObject.transform, "Close", null, window.CallClose);
        // A bare object; the drag command calls the window's drag methods itself.
        window.drag = Child(windowObject.transform, "Drag");
        window.background = Child(windowObject.transform, "Background").AddComponent<Image>();

        GameObject game = Child(root, "Game");
        UpdaterManager manager = scene.manager = game.AddComponent<UpdaterManager>();
        manager.gameSwitchTabs = Child(game.transform, "Tabs").AddComponent<GameTabController>();
        manager.titleImage = Child(game.transform, "GameTitle").AddComponent<Image>();
        manager.iconImage = Child(game.transform, "GameIcon").AddComponent<Image>();
        manager.progressBar = scene.progressBar = Child(game.transform, "ProgressBar").AddComponent<Image>();
        manager.loadIcon = Child(game.transform, "Loading");
        // The status line is a text driven by an UpdaterTextController bound to the manager.
        Text(game.transform, "Status").gameObject.AddComponent<UpdaterTextController>().linkedManager = manager;
        manager.refreshButton = Button(game.transform, "Refresh", null, manager.UpdateInternet);
        manager.playButton = Button(game.transform, "Play", null, manager.Play);
        GameObject options = Child(game.transform, "Options");
        OptionsCarrousel carrousel = manager.optionsCarrousel = scene.options = options.AddComponent<OptionsCarrousel>();
        // The order must match OptionsCarrousel's indices and keys: install 0, update 1, repair 2,
        // uninstall 3, cancel 4; the first three all start StateDownloading.
        carrousel.options = new[]
        {
            Button(options.transform, "Install", null, manager.StateDownloading),
            Button(options.transform, "Update", null, manager.StateDownloading),
            Button(options.transform, "Repair", null, manager.StateDownloading),
            Button(options.transform, "Uninstall", null, manager.Uninstall),
            Button(options.transform, "Cancel", null, manager.Cancel),
        };
        // Creating a button needs a listener, so an empty one is passed; SideButton is added
        // afterwards and its Open is wired in the loop below.
        SideButton gameFolder = manager.GameFolder = Button(game.transform, "GameFolder", "installationFolder", () => { }).gameObject.AddComponent<SideButton>();
        SideButton plugins = manager.LAPIButton = Button(game.transform, "PluginsFolder", "pluginsFolder", () => { }).gameObject.AddComponent<SideButton>();
        // Only this one opens the plugins folder.
        plugins.pluginsFolder = true;
        foreach (SideButton side in new[] { gameFolder, plugins })
        {
            side.manager = manager;
            side.GetComponent<Button>().onClick.AddListener(side.Open);
        }
        // Same pattern as the side buttons: Open is added once the component exists.
        TrailerButton trailer = manager.trailerButton = Button(game.transform, "Trailer", "trailer", () => { }).gameObject.AddComponent<TrailerButton>();
        trailer.manager = manager;
        trailer.GetComponent<Button>().onClick.AddListener(trailer.Open);

        GameObject dialogObject = Child(root, "Dialog");
        // Hidden from the start, so Front sends clicks to the rest of the scene until a Show
        // activates it.
        dialogObject.SetActive(false);
        DialogPopup dialog = popups.dialog = scene.dialog = dialogObject.AddComponent<DialogPopup>();
        dialog.title = Text(dialogObject.transform, "Title");
        dialog.text = Text(dialogObject.transform, "Text");
        // DialogPopup adds its buttons under this object, and Cancel destroys them from here.
        dialog.buttons = Child(dialogObject.transform, "Buttons").transform;

        GameObject passwordObject = Child(root, "Password");
        passwordObject.SetActive(false);
        PasswordPopup password = popups.password = scene.password = passwordObject.AddComponent<PasswordPopup>();
        password.title = Text(passwordObject.transform, "Title");
        password.error = Text(passwordObject.transform, "Error");
        password.input = Child(passwordObject.transform, "Input").AddComponent<TMP_InputField>();
        password.check = Button(passwordObject.transform, "Check", null, password.Check);
        password.cancel = Button(passwordObject.transform, "Cancel", null, password.Cancel);

        // Activating the root runs Awake for the components of active objects.
        scene.root.SetActive(true);
        return scene;
    }

    /// <summary>The dialog, while it is shown, takes every click; else the password popup's buttons come first.</summary>
    IEnumerable<T> Front<T>() => dialog.gameObject.activeInHierarchy ? dialog.GetComponentsInChildren<T>()
        : password.GetComponentsInChildren<T>().Concat(root.GetComponentsInChildren<T>());

    /// <summary>
    /// Example: the Minimize button has no label text, so it reads as Minimize.
    /// </summary>
    static string Label(Button button) => button.GetComponentInChildren<TMP_Text>().text is string label && label != "" ? label : button.gameObject.name;

    /// <summary>
    /// A name matches the end of the path at a slash, or the whole label, in any case: for
    /// Game/Options/Install, "install" and "options/install" match but "stall" does not.
    /// </summary>
    static bool Named(Button button, string name) =>
        new[] { Path(button.gameObject), "/" + Label(button) }.Any(n => ("/" + n).EndsWith("/" + name, System.StringComparison.OrdinalIgnoreCase));

    /// <summary>Clicks a shown, usable button by its name, path or label; false when there is none.</summary>
    public bool Click(string name)
    {
        // The first shown, usable match in Front's order wins, so while the password popup is
        // open, "click cancel" hits its Cancel before the option Cancel.
        Button button = Front<Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable && Named(b, name));
        if (button == null)
            return false;
        try
        {
            button.onClick.Invoke();
        }
        catch (System.Exception e)
        {
            // As Unity's event system does with an exception in a click.
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
        // True even when a listener threw; Debug.LogError sends the error to the log, where Logger
        // keeps it.
        return true;
    }

    /// <summary>Types into the shown input field; false when there is none.</summary>
    public bool Type(string text)
    {
        // Outside the dialog, the password input comes before any other field.
        TMP_InputField field = Front<TMP_InputField>().FirstOrDefault(f => f.gameObject.activeInHierarchy);
        if (field != null)
            field.text = text;
        return field != null;
    }

    /// <summary>
    /// Leaves out the root's name: the install option reads Game/Options/Install.
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null || go.transform.parent.parent == null
        ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>
    /// Strips rich-text tags and joins lines: "&lt;b&gt;Ready&lt;/b&gt;\nNow" becomes "Ready /
    /// Now".
    /// </summary>
    static string Plain(string text) => Regex.Replace(text ?? "", "<[^>]*>", "").Replace("\n", " / ");

    /// <summary>What the screen shows: a line for each shown text, button, field and picture.</summary>
    public Dictionary<string, string> Screen()
    {
        var lines = new Dictionary<string, string>();
        // Inactive objects, and everything under them, give no line.
        foreach (Transform t in root.GetComponentsInChildren<Transform>().Where(t => t.gameObject.activeInHierarchy))
        {
            GameObject go = t.gameObject;
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            TMP_Text text = go.GetComponent<TMP_Text>();
            TMP_InputField input = go.GetComponent<TMP_InputField>();
            // The sprite's name, or its texture size such as 256x128 when it has no name.
            string picture = image == null || image.sprite == null ? ""
                : " picture " + (image.sprite.name != "" ? image.sprite.name : image.sprite.texture.width + "x" + image.sprite.texture.height);
            // Checks run in order, so each object gives at most one line: a button, marked
            // "(default)" when it is the carrousel option Set chose; then a non-empty text not on
            // a button; an input; the progress bar as a percent (fillAmount 0.456 gives 46%); any
            // other image; and the loading icon.
            if (button != null)
                lines[Path(go)] = "[" + Plain(Label(button)) + "]" + (button.interactable ? "" : " (disabled)") + picture
                    + (go.transform.parent.gameObject == options.gameObject && options.options[options.selected] == button ? " (default)" : "");
            else if (text != null && go.transform.parent.GetComponent<Button>() == null && text.text != "")
                lines[Path(go)] = Plain(text.text);
            else if (input != null)
                lines[Path(go)] = "input: " + input.text;
            else if (image == progressBar)
                lines[Path(go)] = (int)System.Math.Round(image.fillAmount * 100) + "%";
            else if (image != null)
                lines[Path(go)] = "shown" + picture;
            else if (go == manager.loadIcon)
                lines[Path(go)] = "shown";
        }
        // An empty text gives no line, so Print reports it as hidden.
        return lines;
    }
}

/// <summary>A fixed label of the scene that follows the language.</summary>
public class TranslatedLabel : MonoBehaviour
{
    /// <summary>
    /// Set by Scene.Button for each keyed label.
    /// </summary>
    public string key;

    /// <summary>
    /// Private, yet reached through SendMessage from the language command.
    /// </summary>
    void UpdateTranslations() => GetComponent<TMP_Text>().text = Localization.getPatchkit(key);
}
