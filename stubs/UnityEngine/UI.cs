// Plain stand-in for Unity's UI: the components keep their fields and their event lists, which the
// host's levels fill as a scene's onClick and onValueChanged lists are; presses come from the host.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly System.Collections.Generic.List<UnityAction> calls = new System.Collections.Generic.List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly System.Collections.Generic.List<UnityAction<T0>> calls = new System.Collections.Generic.List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class Selectable : Behaviour
    {
        /// <summary>
        /// Only stored here, while a Unity Selectable ignores presses while it is false.
        /// </summary>
        public bool interactable { get; set; } = true;
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
    // A change of value, made by a press or by a script, runs the change calls.
    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float current;
        /// <summary>
        /// The value is stored unclamped, while Unity's Slider clamps it to its minimum and
        /// maximum.
        /// </summary>
        public float value { get => current; set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
    }
    public class Scrollbar : Selectable
    {
        float barSize;
        public float size { get => barSize; set => barSize = Mathf.Clamp01(value); }
    }
    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>Taps reach the world: no UI lies over it.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}
