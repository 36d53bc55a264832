// Stand-in for the TextMeshPro text plug-in (TMPro): holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text = "";
        public void SetText(string value) { text = value; }
    }
}
