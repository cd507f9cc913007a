// Stand-in for the Unity engine's UI module (UnityEngine.UI): the controls' state and change
// events as the game's scripts read and set them; nothing is drawn. Not the engine itself.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Outline : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        public int value
        {
            get { return current; }
            set
            {
                int next = options.Count == 0 ? 0 : System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (next == current) return;
                current = next;
                RefreshShownValue();
                onValueChanged.Invoke(current);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText) captionText.text = options.Count > current ? options[current].text : "";
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Dropdown.Hide closes the open option list.
        /// </summary>
        public void Hide() { }
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string current = "";

        public string text
        {
            get { return current; }
            set { current = value ?? ""; if (textComponent) textComponent.text = current; }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0, maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get { return current; }
            set
            {
                float next = System.Math.Max(minValue, System.Math.Min(value, maxValue));
                if (next == current) return;
                current = next;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
        public Vector2 velocity;
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing here, whereas Unity brings the layout of all canvases up to date at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine
{
    public class RectTransform : Component
    {
        /// <summary>
        /// Fixed at 800 by 800 in this stub, whereas Unity computes the rect from anchors and
        /// parent size.
        /// </summary>
        public Rect rect = new Rect(0, 0, 800, 800);
    }
}
