/*
 * Turns a wheel model by following the grabbing hand, keeping the accumulated angle in
 * CurrentWheelAngle and exposing it as a fraction of the allowed range. OnGrabStart stores the
 * hand, each Update turns its motion into a per-frame angle around Axis, and UpdatePosition
 * rotates the visual and moves the optional kernel. With NumberOfTurns above zero the angle is
 * clamped and end events fire; OnGrabEnd clears the hand, which stops tracking.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;
using UnityEngine.Events;
using Varwin.PlatformAdapter;

namespace SupportLibrary
{
    public class ValveWheelBehaviour : MonoBehaviour, IGrabStartInteractionAware, IVarwinInputAware, IGrabEndInteractionAware
    {
        public Transform ValveWheelVisual;
        public Vector3 Axis;

        public int NumberOfTurns;
        public float KernelStep = 0.01f;

        public Transform WheelKernel;
        public Vector3 KernelAxis;

        public UnityEvent OnReachedRight;
        public UnityEvent OnReachedLeft;
        public float ExtremeAngleDetectionThreshold = 0.1f;

        public UnityEvent<float> OnValueChanged;

        private Transform _hand;
        private Vector3 _previousPosition;
        private Transform _thisTransform;

        /// <summary>
        /// Captured once in Awake; kernel offsets are always added to this base.
        /// </summary>
        private Vector3 _kernelStartLocalPosition;

        /// <summary>
        /// Setting this does the same work as SetWheelState: no clamping and no events.
        /// </summary>
        public float CurrentValue
        {
            get => CurrentWheelAngle / GetMaximalAngle();
            set
            {
                CurrentWheelAngle = value * GetMaximalAngle();
                UpdatePosition();
            }
        }
        public float CurrentWheelAngle { get; private set; }


        private void Awake()
        {
            _thisTransform = transform;
            // _thisTransform is assigned before Reset, which uses it to snap this object onto the
            // visual.
            if (WheelKernel)
                _kernelStartLocalPosition = WheelKernel.localPosition;
            Reset();
        }
        
        private void Update()
        {
            if (!_hand)
            {
                
                return;
            }

            var wheelCenter = ValveWheelVisual.position;
            var previousDirection = (_previousPosition - wheelCenter).normalized;
            var handDirection = (_hand.position - wheelCenter).normalized;
            // Axis is local to the visual, so the transformed point minus the centre gives its
            // world direction.
            var axis = (ValveWheelVisual.TransformPoint(Axis) - wheelCenter).normalized;

            var projectionPrevious = Vector3.ProjectOnPlane(previousDirection, axis);
            var projectionHand = Vector3.ProjectOnPlane(handDirection, axis);

            // Both directions lie in the wheel plane, so this is the signed turn since the
            // previous frame.
            var angle = Vector3.SignedAngle(projectionPrevious, projectionHand, axis);
            var newWheelAngle = CurrentWheelAngle + angle;
            var maximalAngle = GetMaximalAngle();
            
            if (NumberOfTurns > 0)
            {
                newWheelAngle = Mathf.Clamp(newWheelAngle, 0, maximalAngle);
            }
            
            // The threshold is in degrees, and the sign of angle keeps the event from firing when
            // turning away from the end.
            if (NumberOfTurns > 0 && newWheelAngle <= ExtremeAngleDetectionThreshold && angle<0)
            {
                OnReachedLeft?.Invoke();
            }

            if (NumberOfTurns > 0 && newWheelAngle >= maximalAngle - ExtremeAngleDetectionThreshold && angle>0)
            {
                OnReachedRight?.Invoke();
            }

            // This equals newWheelAngle divided by maximalAngle: with 2 turns, 180 of 720 degrees
            // gives 0.25.
            OnValueChanged?.Invoke(1.0f / (maximalAngle / newWheelAngle));
            
            
            CurrentWheelAngle = newWheelAngle;
            // Storing the hand position makes the next frame measure only new motion.
            _previousPosition = _hand.position;
            UpdatePosition();
        }

        public void OnGrabStart(GrabInteractionContext context)
        {
            _hand = context.InteractHand.transform;
            _previousPosition = _hand.position;
        }

        public void OnGrabEnd(GrabInteractionContext context)
        {
            Reset();
        }

        public void SetWheelState(float state)
        {
            CurrentWheelAngle = state * GetMaximalAngle();
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            // The % keeps the sign, so -30 becomes 330 before building the rotation.
            ValveWheelVisual.localRotation = Quaternion.AngleAxis(NormalizeEulerAngle(CurrentWheelAngle), Axis);
            SetKernelPosition();
        }

        private void Reset()
        {
            _hand = null;
            _thisTransform.position = ValveWheelVisual.position;
            _thisTransform.rotation = ValveWheelVisual.rotation;
        }

        private static float NormalizeEulerAngle(float angle)
        {
            var normalizedAngle = angle % 360;

            if (normalizedAngle < 0)
            {
                normalizedAngle += 360;
            }

            return normalizedAngle;
        }

        private float GetMaximalAngle()
        {
            // An unlimited wheel (no turns set) counts its value in turns.
            return 360.0f * Mathf.Max(NumberOfTurns, 1);
        }

        private void SetKernelPosition()
        {
            if (WheelKernel)
                WheelKernel.localPosition = _kernelStartLocalPosition + KernelAxis * (CurrentValue * KernelStep * NumberOfTurns);
        }
    }
}
