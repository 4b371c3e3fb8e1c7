// Stand-in for Unity's UI package (not Unity's code): buttons, texts and images keep what the
// game's scripts set; a click is the host calling onClick.Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f);
        public Material material;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        Image targetImage;

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The button's image: the one set, or the Image on the button's object.</summary>
        public Image image
        {
            get { return targetImage ?? GetComponent<Image>(); }
            set { targetImage = value; }
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
