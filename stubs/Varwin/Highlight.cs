// Stand-in for Varwin's highlight: configs and the Highlighter component that shows one. Nothing is drawn.
using UnityEngine;

namespace Varwin
{
    public interface IHighlightConfig
    {
        Color OutlineColor { get; set; }
        Color OverlayColor { get; set; }
    }

    public class HighlightConfig : IHighlightConfig
    {
        public Color OutlineColor { get; set; }
        public Color OverlayColor { get; set; }
    }

    public class DefaultHighlightConfigs
    {
        public IHighlightConfig JointHighlight { get; } = new HighlightConfig();
        public IHighlightConfig CollisionHighlight { get; } = new HighlightConfig();
    }

    public class Highlighter : MonoBehaviour
    {
        public IHighlightConfig Config { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class HighlightAdapter
    {
        public static HighlightAdapter Instance { get; } = new HighlightAdapter();

        public DefaultHighlightConfigs Configs { get; } = new DefaultHighlightConfigs();

        public Highlighter AddHighlighter(GameObject gameObject) => gameObject.AddComponent<Highlighter>();
    }
}

namespace Varwin.Public
{
    // Marks an object whose highlight its own code drives.
    public class HighlightOverrider : MonoBehaviour
    {
    }
}
