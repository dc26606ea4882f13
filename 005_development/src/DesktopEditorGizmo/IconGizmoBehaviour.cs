/*
 * Builds a camera-facing sprite icon for an object in the desktop editor. Awake turns off any
 * SphereCollider on the object and creates a world-space canvas child holding an Image with its
 * own trigger collider, which is shown only outside play mode. Each LateUpdate outside play mode,
 * if a desktop editor camera exists, the canvas (_rotatable) turns toward that camera and the icon
 * (_scalable) is resized from the squared camera distance.
 */
using UnityEngine;

namespace DesktopEditorGizmo
{
    public class IconGizmoBehaviour : MonoBehaviour
    {
        [SerializeField] private Sprite _icon;

        private Transform _rotatable;
        private Transform _scalable;

        private void Awake()
        {
            var collider = GetComponent<SphereCollider>();
            if (collider)
            {
                collider.enabled = false;
            }
            
            var iconCanvas = new GameObject("IconCanvas")
            {
                transform =
                {
                    parent = transform,
                    localPosition = Vector3.zero,
                    rotation = Quaternion.identity,
                    localScale = Vector3.one * 0.001f
                }
            };

            var canvas = iconCanvas.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;

            var iconGameObject = new GameObject("Icon")
            {
                transform =
                {
                    parent = iconCanvas.transform,
                    localPosition = Vector3.zero,
                    rotation = Quaternion.identity,
                    localScale = Vector3.one,
                    localRotation = Quaternion.Euler(0, 180, 0)
                }
            };

            var imageIcon = iconGameObject.AddComponent<UnityEngine.UI.Image>();
            imageIcon.sprite = _icon;

            var rectTransform = imageIcon.rectTransform;
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 128);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 128);
            imageIcon.preserveAspect = true;

            var sphereCollider = iconGameObject.AddComponent<SphereCollider>();
            sphereCollider.isTrigger = true;
            // A radius of 64 is half the 128-unit icon size, so the trigger sphere just fits the
            // icon square.
            sphereCollider.radius = 64;

            _scalable = iconGameObject.transform;
            _rotatable = iconCanvas.transform;
            
            _rotatable.gameObject.SetActive(!Varwin.ProjectData.IsPlayMode);
        }

        private void Start()
        {
            // Repeats the Awake check so the canvas visibility follows the play-mode flag as it
            // stands at Start.
            _rotatable.gameObject.SetActive(!Varwin.ProjectData.IsPlayMode);
        }

        private void LateUpdate()
        {
            if (Varwin.ProjectData.IsPlayMode || !Varwin.CameraManager.DesktopEditorCamera)
            {
                return;
            }
            
            var desktopCameraTransform = Varwin.CameraManager.DesktopEditorCamera.transform;
            var cameraPosition = desktopCameraTransform.position;
            var distance = (cameraPosition - transform.position).magnitude;
            _rotatable.LookAt(cameraPosition);
            // Worked values: distance 1 gives scale 1, distance 0.2 gives 0.04 and is clamped up
            // to 0.1, and distance 3 gives 9 and is clamped down to 2.
            _scalable.localScale = Vector3.one * Mathf.Clamp(distance * distance, 0.1f, 2);
        }
    }
}
