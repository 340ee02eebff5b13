// Stand-in for the TextMeshPro plug-in (TMPro): a UI text is only its text and colour; nothing is
// drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
        public Color color;
    }
}
