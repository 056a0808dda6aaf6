// Stand-in for Unity UI (namespace UnityEngine.UI): only the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        bool on = true;
        public bool interactable { get => on; set => Host.Set(ref on, value, $"{name} {(value ? "enabled" : "disabled")}"); }
    }

    public class Image : Component
    {
        Sprite current;
        public Sprite sprite { get => current; set => Host.Set(ref current, value, $"{name} sprite {value}"); }
    }
}
