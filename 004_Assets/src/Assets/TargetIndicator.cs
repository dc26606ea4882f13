/*
 * Keeps a child arrow Image turned, in the view plane of the player's head, toward a stored target
 * transform. SetTarget or SetTargetObject stores the target, and TurnOn and TurnOff show or hide
 * the arrow's GameObject. Update turns the arrow only while a target is set and the arrow is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using Varwin.PlatformAdapter;
using Varwin.Public;

namespace Varwin.Types.TargetIndicator_bde9c98a1f8a4468984e216f8530a3ae
{
    // An arrow image in the player's view that, while on, turns each frame to point at its target.
    public class TargetIndicator : VarwinObject
    {
        private Transform _target;

        /// <summary>
        /// Looked up again on every access, with inactive children included, so the arrow is still
        /// found while it is turned off. The first Image in the hierarchy is the one used.
        /// </summary>
        private Image Arrow => GetComponentInChildren<Image>(true);

        private static Transform PlayerCamera => InputAdapter.Instance.PlayerController.Nodes.Head.Transform;

        public void TurnOn() => Arrow.gameObject.SetActive(true);

        public void TurnOff() => Arrow.gameObject.SetActive(false);

        public bool IsActive() => Arrow.gameObject.activeSelf;

        public void SetTarget(Wrapper target) => _target = target.GetGameObject().transform;

        // A GameObject or a MonoBehaviour.
        public void SetTargetObject(dynamic target)
        {
            _target = target is GameObject gameObject ? gameObject.transform : ((MonoBehaviour)target).transform;
        }

        /// <summary>
        /// Only depth in head space is tested, so a target anywhere in front of the head counts as
        /// seen, however far off to the side. A point behind the head has z below 0 and gives
        /// false.
        /// </summary>
        public bool IsCameraSeeTarget() => _target && PlayerCamera.InverseTransformPoint(_target.position).z > 0f;

        private void Update()
        {
            if (!_target || !IsActive())
            {
                return;
            }

            var direction = PlayerCamera.InverseTransformPoint(_target.position);
            // Atan2(-x, y) turns the arrow's up axis toward the target's projection. A target
            // straight up gives 0°, and one straight to the right (x 1, y 0) gives -90°. Depth is
            // ignored, so a target behind the head still gets a direction from its x and y.
            Arrow.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg);
        }
    }
}
