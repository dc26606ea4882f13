/*
 * A path point watches its own transform and an optional target transform, and raises OnChange
 * when either has moved. FixedUpdate polls each physics step against cached values seeded in
 * Start. Changing TargetGameObject or SpeedModifier raises OnChange at once, and so does
 * InvokeChange.
 */
using UnityEngine;

namespace SplinePathLibrary
{
    public class SplinePathPointSharedBehaviour : MonoBehaviour
    {
        public delegate void ChangeEventHandler();

        private Vector3 _prevTargetPosition = Vector3.zero;
        private Quaternion _prevRotation = Quaternion.identity;
        private float _speedModifier = 1f;

        public bool IsVisible { get; set; } = true;

        private Transform _targetGameObject;

        public Transform TargetGameObject
        {
            get => _targetGameObject;
            // Raises OnChange only when the reference changes, so assigning the same transform
            // again fires nothing.
            set
            {
                var current = _targetGameObject;
                _targetGameObject = value;
                if (value != current)
                {
                    InvokeChange();
                }
            }
        }

        public Vector3 TargetPosition => transform.position;

        public float SpeedModifier
        {
            get => _speedModifier;
            // Unlike TargetGameObject, this fires OnChange on every assignment, even when the
            // value is unchanged.
            set
            {
                _speedModifier = value;
                InvokeChange();
            }
        }

        public Quaternion SwingRotation
        {
            // Keeps only a roll around Z, adding the X pitch to the Z angle and dropping Y; for
            // example, Euler (30, 50, 10) gives a 40 degree Z rotation.
            get
            {
                var euler = transform.rotation.eulerAngles;
                return Quaternion.Euler(0f, 0f, euler.z + euler.x);
            }
        }

        public bool HasTarget => TargetGameObject != null;

        public event ChangeEventHandler OnChange;

        private Vector3 _prevPosition;

        private void Start()
        {
            var trans = transform;
            _prevPosition = trans.position;
            _prevRotation = trans.rotation;
        }

        // reports a change on the path point to the object holding the PathContainer
        private void FixedUpdate()
        {
            // Own position and rotation are unchanged here, so a change is reported only if the
            // target transform has moved since the last check.
            if (_prevRotation == transform.rotation && _prevPosition == transform.position)
            {
                if (TargetGameObject != null)
                {
                    if (TargetGameObject.position == _prevTargetPosition)
                    {
                        return;
                    }

                    // The cached target position is refreshed only on this path, not when the
                    // point itself has moved.
                    _prevTargetPosition = TargetGameObject.position;
                }
                else
                {
                    return;
                }
            }

            // Caching before invoking means the next step compares against the state that was just
            // reported.
            var trans = transform;
            _prevPosition = trans.position;
            _prevRotation = trans.rotation;
            OnChange?.Invoke();
        }

        public void InvokeChange()
        {
            OnChange?.Invoke();
        }
    }
}
