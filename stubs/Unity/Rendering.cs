// Stand-in for Unity's renderers, camera, light, canvas and UI image. Nothing is drawn: a renderer has local
// bounds (a unit cube unless set) that its transform places in the world, and a rect transform has a size.

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

        public Bounds bounds
        {
            get
            {
                var result = new Bounds(transform.TransformPoint(localBounds.min), Vector3.zero);
                var min = localBounds.min;
                var max = localBounds.max;
                for (var corner = 1; corner < 8; corner++)
                {
                    result.Encapsulate(transform.TransformPoint(new Vector3((corner & 1) == 0 ? min.x : max.x,
                        (corner & 2) == 0 ? min.y : max.y, (corner & 4) == 0 ? min.z : max.z)));
                }

                return result;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone { get; set; }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }

    public class Camera : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class CanvasRenderer : Component
    {
    }

    // In Unity a RectTransform replaces the object's Transform; here it sits beside it and gives it a size.
    public class RectTransform : Component
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        private Vector3 _size = new Vector3(100f, 100f, 0f);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            _size = axis == Axis.Horizontal ? new Vector3(size, _size.y, 0f) : new Vector3(_size.x, size, 0f);
        }

        // Corners clockwise from the bottom left, around the centre.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var half = _size * 0.5f;
            fourCornersArray[0] = transform.TransformPoint(new Vector3(-half.x, -half.y, 0f));
            fourCornersArray[1] = transform.TransformPoint(new Vector3(-half.x, half.y, 0f));
            fourCornersArray[2] = transform.TransformPoint(new Vector3(half.x, half.y, 0f));
            fourCornersArray[3] = transform.TransformPoint(new Vector3(half.x, -half.y, 0f));
        }
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Russian = 30
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }

        public RectTransform rectTransform =>
            GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class CanvasScaler : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}

// Imported by scene logic, nothing used from them; C# needs a type for a namespace to exist.
namespace UnityEngine.AI { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.Rendering { internal static class Namespace { } }
