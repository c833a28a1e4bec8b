// Stand-in for Unity's UI: Text, Image and Button (onClick with AddListener and Invoke) on a
// RectTransform, and ICanvasRaycastFilter.
using System;

namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera);
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) { listeners += call; }

            /// <summary>A tap on the button.</summary>
            public void Invoke() { listeners?.Invoke(); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
