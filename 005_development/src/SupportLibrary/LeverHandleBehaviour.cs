/*
 * Turns a lever visual by following the grabbing hand. Each frame, the hand's swing around the
 * lever axis is added to CurrentAngle, clamped to MinAngle..MaxAngle, and mapped to a 0–1
 * CurrentValue that rotates the visual and is reported through OnValueChanged. The grabbed object
 * itself is snapped back onto the visual by Reset, which runs at Awake and on grab end, so the
 * grab point stays on the handle.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    public class LeverHandleBehaviour : MonoBehaviour, IGrabStartInteractionAware, IVarwinInputAware, IGrabEndInteractionAware
    {
        public Transform LeverHandleVisual;
        public Vector3 Axis;
        public float MinAngle;
        public float MaxAngle;

        /// <summary>
        /// In degrees; within this distance of either limit the matching reached event fires, on
        /// every frame the hand is held there.
        /// </summary>
        public float ExtremeAngleDetectionThreshold = 0.1f;

        public UnityEvent OnReachedMinAngle;
        public UnityEvent OnReachedMaxAngle;
        public UnityEvent<float> OnValueChanged;
        public UnityEvent OnRelease;

        private Transform _hand;
        private Vector3 _previousPosition;
        private Transform _thisTransform;
        private float _currentValue;

        public float CurrentAngle { get; private set; }

        public bool IsHolding { get; private set; }

        public float CurrentValue
        {
            get => _currentValue;
            set
            {
                // Without a visual the value is left unchanged. Example: MinAngle -30, MaxAngle 60
                // and value 0.5 give an angle of 15.
                if (!LeverHandleVisual)
                {
                    return;
                }
                
                _currentValue = Mathf.Clamp01(value);
                CurrentAngle = Mathf.Lerp(MinAngle, MaxAngle, _currentValue);
                LeverHandleVisual.localRotation = Quaternion.AngleAxis(CurrentAngle, Axis);
            }
        }

        private void Awake()
        {
            _thisTransform = transform;
            Reset();
        }

        private void Update()
        {
            if (!_hand || !LeverHandleVisual)
            {
                return;
            }

            var handleVisualPosition = LeverHandleVisual.position;
            var handPosition = _hand.position;
            // Both hand directions are projected onto the plane at right angles to the axis, so
            // only rotation around the axis counts; the axis is Axis taken into world space
            // through the visual's transform.
            var prevPositionDirNormalized = (_previousPosition - handleVisualPosition).normalized;
            var currentPositionDirNormalized = (handPosition - handleVisualPosition).normalized;
            var axisDirNormalized = (LeverHandleVisual.TransformPoint(Axis) - handleVisualPosition).normalized;
            var prevPositionProj =
                Vector3.ProjectOnPlane(prevPositionDirNormalized, axisDirNormalized);
            var currentPositionProj =
                Vector3.ProjectOnPlane(currentPositionDirNormalized, axisDirNormalized);

            var angleBetweenSignedCurrent = Vector3.SignedAngle(prevPositionProj,
                currentPositionProj,
                axisDirNormalized);

            CurrentAngle = Mathf.Clamp(angleBetweenSignedCurrent + CurrentAngle, MinAngle, MaxAngle);

            if (Mathf.Abs(MinAngle - CurrentAngle) <= ExtremeAngleDetectionThreshold)
            {
                OnReachedMinAngle?.Invoke();
            }

            if (Mathf.Abs(MaxAngle - CurrentAngle) <= ExtremeAngleDetectionThreshold)
            {
                OnReachedMaxAngle?.Invoke();
            }

            // The round trip through CurrentValue re-derives CurrentAngle from the clamped value
            // and applies the rotation to the visual.
            CurrentValue = Mathf.InverseLerp(MinAngle, MaxAngle, CurrentAngle);
            OnValueChanged?.Invoke(_currentValue);
            // Storing the hand position makes each frame measure only the swing since the previous
            // frame.
            _previousPosition = handPosition;
        }

        public void OnGrabStart(GrabInteractionContext context)
        {
            _hand = context.InteractHand.transform;
            _previousPosition = _hand.position;
            IsHolding = true;
        }


        public void OnGrabEnd(GrabInteractionContext context)
        {
            Reset();
            IsHolding = false;
            OnRelease?.Invoke();
        }

        public void Reset()
        {
            _hand = null;
            _thisTransform.position = LeverHandleVisual.position;
            _thisTransform.rotation = LeverHandleVisual.rotation;
        }
    }
}
