// Stand-in for the Unity engine: the UI and text components that the HUD writes to. Nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// An image; only its color is kept.
    /// </summary>
    public class Image : Component
    {
        public Color color { get; set; }
    }
}

namespace TMPro
{
    /// <summary>
    /// A text label; only its text is kept.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}
