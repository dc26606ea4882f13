/*
 * Turns a grabbing hand's sweep around an axis into a wheel angle. Each frame while held, Update
 * projects the previous and current hand directions onto the plane across the axis and adds the
 * signed angle between them to CurrentWheelAngle. It clamps the result when NumberOfTurns is
 * positive, fires the end and value events, then rotates the visual wheel and slides the kernel.
 * OnGrabStart stores the hand. OnGrabEnd clears it and snaps this object onto the visual wheel's
 * pose.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin.Public;

namespace SupportLibrary
{
    public class ValveWheelBehaviour : MonoBehaviour, IGrabStartAware, IVarwinInputAware, IGrabEndAware
    {
        public Transform ValveWheelVisual;
        public Vector3 Axis;
        /// <summary>
        /// This threshold is in degrees from either end; an end event fires only while the wheel is
        /// also turning toward that end.
        /// </summary>
        public float ExtremeAngleDetectionThreshold = 0.1f;
        public int NumberOfTurns;

        public Transform WheelKernel;

        public Vector3 KernelAxis;
        public float KernelStep = 0.01f;

        public UnityEvent OnReachedRight;
        public UnityEvent OnReachedLeft;
        public UnityEvent<float> OnValueChanged;
        /// <summary>
        /// Current value corresponding to wheel angle, from 0.0 to 1.0 (in turns when NumberOfTurns is 0)
        /// </summary>
        public float CurrentValue
        {
            // With NumberOfTurns 3 the maximum is 1080, so an angle of 540 reads 0.5. With 0 turns
            // the maximum is 360 and the angle is unclamped, so the value counts whole turns.
            get => CurrentWheelAngle/GetMaximalAngle();
            set
            {
                CurrentWheelAngle = value * GetMaximalAngle();
                UpdatePosition();
            }
        }

        public float CurrentWheelAngle { get; private set; }
        
        private Transform _hand;
        private Vector3 _previousPosition;

        private Transform _thisTransform;
        private Vector3 _kernelStartLocalPosition;
        
        private void Awake()
        {
            _thisTransform = transform;
            // The starting position is kept so that kernel offsets are applied relative to it, not
            // added up frame by frame.
            _kernelStartLocalPosition = WheelKernel ? WheelKernel.localPosition : Vector3.zero; 
            
            Reset();
        }

        private void Update()
        {
            if (!_hand)
            {
                return;
            }
            
            var pointToGrab = ValveWheelVisual.position;
            var lastControllerPosition = (_previousPosition - pointToGrab).normalized;
            var controllerPosition = (_hand.position - pointToGrab).normalized;
            // Axis is a local direction; the transformed point minus the wheel's position gives it
            // in world space.
            var valveAxis = (ValveWheelVisual.TransformPoint(Axis) - pointToGrab).normalized;
            
            var projected = Vector3.ProjectOnPlane(lastControllerPosition, valveAxis);
            var projectedNext = Vector3.ProjectOnPlane(controllerPosition, valveAxis);

            // This is the signed angle in degrees swept about the axis since the last frame; its
            // sign picks the end that can fire.
            var angleDelta = Vector3.SignedAngle(projected, projectedNext, valveAxis);
            
            float wheelAngle = CurrentWheelAngle + angleDelta;
            var maximalAngle = GetMaximalAngle();
            if (NumberOfTurns > 0)
            {
                wheelAngle = Mathf.Clamp(wheelAngle, 0, maximalAngle);
            }

            if (NumberOfTurns > 0 && wheelAngle <= ExtremeAngleDetectionThreshold && angleDelta < 0.0f)
            {
                OnReachedLeft?.Invoke();
            }
            if (NumberOfTurns > 0 && wheelAngle >= maximalAngle - ExtremeAngleDetectionThreshold && angleDelta > 0.0f)
            {
                OnReachedRight?.Invoke();
            }

            // This value equals wheelAngle divided by maximalAngle, so 540 of 1080 degrees reports
            // 0.5.
            OnValueChanged?.Invoke(1.0f/(maximalAngle / wheelAngle));

            CurrentWheelAngle = wheelAngle;

            _previousPosition = _hand.position;
            
            UpdatePosition();
        }

        public void OnGrabStart(GrabingContext context)
        {
            _hand = context.GameObject.transform;
            _previousPosition = _hand.position;
        }

        public void OnGrabEnd()
        {
            Reset();
        }

        public void SetWheelState(float state)
        {
            CurrentWheelAngle = state * GetMaximalAngle();
            UpdatePosition();
        }

        void UpdatePosition()
        {
            // The multi-turn angle is wrapped into 0 to 360 for the rotation, so 450 becomes 90
            // and -30 becomes 330.
            ValveWheelVisual.localRotation = Quaternion.AngleAxis(NormalizeEulerAngle(CurrentWheelAngle), Axis);
            SetKernelPosition();
        }

        void Reset()
        {
            _hand = null;
            // After release, the grabbable object is put back onto the wheel, wherever the hand
            // left it.
            _thisTransform.position = ValveWheelVisual.position;
            _thisTransform.rotation = ValveWheelVisual.rotation;
        }

        static float NormalizeEulerAngle(float angle)
        {
            var normalized = angle%360;
            
            if (normalized < 0)
            {
                normalized+= 360;
            }
            
            return normalized;
        }

        float GetMaximalAngle()
        {
            // A NumberOfTurns of zero or less is treated as a single turn.
            return 360.0f * Mathf.Max(NumberOfTurns, 1);
        }

        void SetKernelPosition()
        {
            if (WheelKernel)
            {
                // For example, a value of 0.5 with a step of 0.01 and 3 turns moves the kernel
                // 0.015 along KernelAxis. With NumberOfTurns 0 the kernel stays at its start.
                WheelKernel.localPosition = _kernelStartLocalPosition + KernelAxis*(CurrentValue*KernelStep*NumberOfTurns);
            }
        }
    }
}
