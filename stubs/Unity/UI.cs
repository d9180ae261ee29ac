/*
 * Stand-ins for the Unity UI widgets and events this project's scripts call (Button, Text, Image,
 * Dropdown, InputField, UnityEvent, the pointer handlers). They keep what the scripts set; a click
 * or a pointer comes from UnityStandIn.Host. Not Unity's code.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Dropdown : Selectable
    {
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// A plain field here: setting it neither clamps to the options nor raises a change event,
        /// as Unity's value property does.
        /// </summary>
        public int value;

        public class OptionData
        {
            public string text;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";

        /// <summary>
        /// Does nothing in this stub, while Unity's Select makes the field the event system's
        /// selected object.
        /// </summary>
        public void Select() { }
    }
}
