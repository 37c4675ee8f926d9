using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Extensions
{
    /// <summary>
    /// Adds the listener and gives the event back.
    /// </summary>
    public static T CreateEvent<T>(T unityEvent, UnityAction action) where T : UnityEvent
    {
        unityEvent.AddListener(action);
        return unityEvent;
    }

    /// <summary>
    /// A new button under parent, with its label on a child.
    /// </summary>
    public static Button AddButton(this Transform parent, string name, string label)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = parent;
        button.AddComponent<Image>();
        GameObject text = new GameObject("Label");
        text.transform.parent = button.transform;
        text.AddComponent<TMP_Text>().text = label;
        return button.AddComponent<Button>();
    }
}
