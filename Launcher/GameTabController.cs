using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A tab per game; a click calls back with the game's name.
/// </summary>
public class GameTabController : MonoBehaviour
{
    private List<Button> tabs = new List<Button>();

    public void Setup(List<string> names, UnityAction<string> onPick)
    {
        foreach (string name in names)
        {
            Button tab = transform.AddButton(name, name);
            tab.onClick.AddListener(() => onPick(name));
            tabs.Add(tab);
        }
    }

    public void RefreshAvailability(bool available)
    {
        foreach (Button tab in tabs)
            tab.interactable = available;
    }
}
