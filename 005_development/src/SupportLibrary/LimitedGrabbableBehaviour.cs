/*
 * Lets a grab point be moved freely while a separate TargetObject follows it smoothly at a bounded
 * distance from SourcePoint. While grabbed, the target is aimed at the grab point from SourcePoint
 * at a distance clamped between MinDistance and MaxDistance. While released, the grab point snaps
 * back to its starting local pose each frame and the target eases back to its own.
 */
using UnityEngine;

namespace SupportLibrary
{
    public class LimitedGrabbableBehaviour : GrabbableBehaviour
    {
        public Transform TargetObject;
        public Transform SourcePoint;
        public float MaxDistance = 0.5f;
        public float MinDistance = 0.45f;
        public float InterpolationFactor = 10f;

        private Vector3 _newPosition;
        private Quaternion _newRotation;
        private Vector3 _grabStartLocalPosition;
        private Quaternion _grabStartLocalRotation;
        private Vector3 _startTargetLocalPosition;
        private Quaternion _startTargetLocalRotation;
        private Transform _targetParent;
        private Transform _thisTransform;

        private void Awake()
        {
            // ReSharper disable once PossibleNullReferenceException
            _thisTransform = transform;
            // Awake records both start poses, so TargetObject must be assigned before it runs.
            _grabStartLocalPosition = _thisTransform.localPosition;
            _grabStartLocalRotation = _thisTransform.localRotation;
            _startTargetLocalPosition = TargetObject.localPosition;
            _startTargetLocalRotation = TargetObject.localRotation;
            _targetParent = TargetObject.parent;
        }

        private void Update()
        {
            CheckGrabbing();
            // With InterpolationFactor 10 at 60 frames per second, each frame covers about a sixth
            // of the remaining gap.
            TargetObject.position = Vector3.Lerp(TargetObject.position, 
                _newPosition, Time.deltaTime * InterpolationFactor);
            TargetObject.rotation = Quaternion.Lerp(TargetObject.rotation,
                _newRotation, Time.deltaTime * InterpolationFactor);
        }

        private void CheckGrabbing()
        {
            if (!IsGrabbed)
            {
                Reset();
                // Rebuilt from the parent each frame, so the rest pose follows the parent if it
                // moves.
                _newPosition = _targetParent.TransformPoint(_startTargetLocalPosition);
                _newRotation = _targetParent.rotation * _startTargetLocalRotation;
            }
            else
            {
                var sourcePosition = SourcePoint.position;
                var distance = Mathf.Clamp(Vector3.Distance(transform.position, sourcePosition),
                    MinDistance, MaxDistance);
                // Example: a grab point 0.8 away from SourcePoint puts the target 0.5 away along
                // the same direction.
                _newPosition = (_thisTransform.position - sourcePosition).normalized * distance + sourcePosition;
                _newRotation = _thisTransform.rotation;
            }
        }

        public void Reset()
        {
            _thisTransform.localRotation = _grabStartLocalRotation;
            _thisTransform.localPosition = _grabStartLocalPosition;
        }
    }
}
