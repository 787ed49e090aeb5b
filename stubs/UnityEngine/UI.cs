// Stand-in for the game engine's UI components (namespace UnityEngine.UI): they hold the state that
// the scripts set and read, and draw nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }
}
