// A stand-in for the Unity engine's UI: the members that the scripts call.
namespace UnityEngine.UI
{
    public class Text : Component {
        public string text = "";
        public Color color;
    }

    public class ScrollRect : Component {
        public float verticalNormalizedPosition = 1;
    }
}
