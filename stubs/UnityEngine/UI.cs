// Plain stand-in for Unity's UI: the components keep their fields; clicks come from the host.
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
        public bool interactable { get; set; } = true;
    }
    public class Button : Selectable { }
    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
    public class Slider : Selectable
    {
        public float value { get; set; }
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
