// Stand-in for the engine's UnityEngine.UI: an image is only its colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}
