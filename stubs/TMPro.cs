// Stand-in for TextMesh Pro (namespace TMPro): only the text that the game's scripts set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        string current = "";
        public string text { get => current; set => Host.Set(ref current, value, $"{name} text {value}"); }
    }
}
