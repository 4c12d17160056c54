// Stand-in for Unity's UI components: only the members the game's scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
