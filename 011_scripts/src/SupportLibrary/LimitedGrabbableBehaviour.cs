/*
 * Makes a target object follow this grabbed transform at a bounded distance from a source point,
 * and glide back to its start pose when released. Awake stores the starting poses of both objects.
 * Each Update computes a goal pose in CheckGrabbing and then moves the target part of the way
 * toward it.
 */
using UnityEngine;

namespace SupportLibrary
{
    public class LimitedGrabbableBehaviour : GrabbableBehaviour
    {
        public Transform TargetObject;
        public Transform SourcePoint;

        public float MaxDistance = .5f;
        public float MinDistance = .45f;
        public float InterpolationFactor = 10;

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
            _thisTransform = transform;
            _grabStartLocalPosition = _thisTransform.localPosition;
            _grabStartLocalRotation = _thisTransform.localRotation;

            _startTargetLocalPosition = TargetObject.localPosition;
            _startTargetLocalRotation = TargetObject.localRotation;
            _targetParent = TargetObject.parent;
        }

        private void Update()
        {
            CheckGrabbing();

            // The fraction moved is deltaTime times InterpolationFactor, e.g. 1/60 s × 10 ≈ 0.17
            // of the remaining gap per frame, which gives an eased approach.
            TargetObject.position = Vector3.Lerp(TargetObject.position, _newPosition, Time.deltaTime * InterpolationFactor);
            TargetObject.rotation = Quaternion.Lerp(TargetObject.rotation, _newRotation, Time.deltaTime * InterpolationFactor);
        }

        private void CheckGrabbing()
        {
            if (IsGrabbed == false)
            {
                Reset();
                // The goal is rebuilt from the parent's current pose, so the target returns to its
                // place even after the parent has moved.
                _newPosition = _targetParent.TransformPoint(_startTargetLocalPosition);
                _newRotation = _targetParent.rotation * _startTargetLocalRotation;
                return;
            }
            
            var grabbingPoint = SourcePoint.position;
            // E.g. a grab 0.8 away from the source puts the goal 0.5 away in the same direction,
            // and a grab 0.2 away puts it at 0.45.
            float distanceToSource = Mathf.Clamp(Vector3.Distance(transform.position, grabbingPoint), MinDistance, MaxDistance);
            _newPosition = (_thisTransform.position - grabbingPoint).normalized * distanceToSource + grabbingPoint;
            _newRotation = _thisTransform.rotation;
        }
        public void Reset()
        {
            _thisTransform.localRotation = _grabStartLocalRotation;
            _thisTransform.localPosition = _grabStartLocalPosition;
        }
    }
}
