// Stand-in for the engine's UI and event types (Unity is not rebuilt here): buttons with their
// click events, texts and images with their colours, as far as the scripts call them. The host
// taps a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        /// <summary>Calls every listener in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try { call(); }
                catch (System.Exception e) { Engine.Fail(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        Image targetImage;

        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public bool interactable = true;

        /// <summary>The button's image: the one set, else the Image on its object.</summary>
        public Image image
        {
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }
    }
}
