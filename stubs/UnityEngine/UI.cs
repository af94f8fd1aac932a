// Stands in for the game engine's UI (UnityEngine.UI): what a text or an image would show; nothing
// is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
