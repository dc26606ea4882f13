/*
 * Builds a world-space canvas child at Awake holding an icon image with a trigger sphere collider,
 * and disables any sphere collider already on this object. Outside play mode, LateUpdate turns the
 * canvas toward the desktop editor camera and scales the icon by the squared camera distance. In
 * play mode the canvas stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Varwin;

namespace DesktopEditorGizmo
{
    public class IconGizmoBehaviour : MonoBehaviour
    {
        [SerializeField] private Sprite _icon;
        
        private Transform _rotatable;
        private Transform _scalable;

        private void Awake()
        {
            var sphereCollider = GetComponent<SphereCollider>();
            if (sphereCollider)
            {
                sphereCollider.enabled = false;
            }
            
            // The 0.001 canvas scale makes the 128-unit image below about 0.128 world units across
            // at icon scale 1.
            var canvasGO = new GameObject("IconCanvas")
            {
                transform =
                {
                    parent = transform,
                    localPosition = Vector3.zero,
                    rotation = Quaternion.identity,
                    localScale = Vector3.one * 0.001f
                }
            };

            var canvas = canvasGO.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;

            var iconGO = new GameObject("Icon")
            {
                transform =
                {
                    parent = canvasGO.transform,
                    localPosition = Vector3.zero,
                    rotation = Quaternion.identity,
                    localScale = Vector3.one,
                    localRotation = Quaternion.Euler(0, 180, 0)
                }
            };
            
            var image = iconGO.AddComponent<Image>();
            image.sprite = _icon;
            image.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 128);
            image.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 128);
            image.preserveAspect = true;

            var collider = iconGO.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            // Radius is in the icon's local units, so 64 matches half of the 128-unit image and
            // scales with it.
            collider.radius = 64f;

            _scalable = iconGO.transform;
            _rotatable = canvasGO.transform;

            _rotatable.gameObject.SetActive(!ProjectData.IsPlayMode);
        }

        private void Start()
        {
            _rotatable.gameObject.SetActive(!ProjectData.IsPlayMode);
        }

        private void LateUpdate()
        {
            // Without a camera, or in play mode, rotation and scale keep their last values.
            if (ProjectData.IsPlayMode || !CameraManager.DesktopEditorCamera)
            {
                return;
            }

            var cameraPosition = CameraManager.DesktopEditorCamera.transform.position;
            var distance = (cameraPosition - transform.position).magnitude;

            _rotatable.LookAt(cameraPosition);
            // Squared distance, clamped: 0.5 gives 0.25, 1 gives 1, 3 gives 9 clamped to 2, and
            // 0.2 gives 0.04 raised to 0.1.
            _scalable.localScale = Vector3.one * Mathf.Clamp(distance * distance, .1f, 2);
        }
    }
}
