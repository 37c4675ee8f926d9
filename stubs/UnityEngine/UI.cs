// Stand-in for the Unity engine (this machine has no Unity): the UI components that the launcher
// uses (Image, Button, layout, canvas) and TextMeshPro's text and input field. No renderer: the
// host program reads their state to show it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
        float _fillAmount = 1;
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class HorizontalLayoutGroup : Behaviour { }
}

namespace UnityEngine
{
    public static class Canvas
    {
        public static void ForceUpdateCanvases() { }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}
