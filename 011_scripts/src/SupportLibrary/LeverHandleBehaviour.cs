/*
 * Turns the motion of a grabbing hand into rotation of a lever visual about one local axis,
 * limited to MinAngle..MaxAngle, and reports the result as a 0..1 value. OnGrabStart records the
 * hand. Each Update while held adds the hand's sweep around the axis to CurrentAngle, fires the
 * edge and value events, and rotates the visual through CurrentValue. On release, Reset drops the
 * hand and snaps this grabbable transform back onto the visual.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    public class LeverHandleBehaviour : MonoBehaviour, IGrabStartAware, IVarwinInputAware, IGrabEndAware
    {
        public Transform LeverHandleVisual;
        public Vector3 Axis;
        public float MinAngle;
        public float MaxAngle;
        /// <summary>
        /// In degrees; an edge event fires on every held frame whose angle is within this distance
        /// of a limit, not just once on arrival.
        /// </summary>
        public float ExtremeAngleDetectionThreshold = .1f;
        public UnityEvent OnReachedMinAngle;
        public UnityEvent OnReachedMaxAngle;
        public UnityEvent<float> OnValueChanged;
        public UnityEvent OnRelease;

        private Transform _hand;
        private Vector3 _previousPosition;
        public float CurrentAngle { get; private set; }

        private Transform _thisTransform;
        private float _currentValue;


        public bool IsHolding { get; private set; }

        /// <summary>
        /// Setting it clamps to 0..1 and maps the result linearly onto the angle range, e.g. Min
        /// -30 and Max 60 with value 0.5 give 15 degrees; without a visual the set is ignored.
        /// </summary>
        public float CurrentValue
        {
            get => _currentValue;
            set
            {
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
            
            var visualTransform = LeverHandleVisual.transform;
            Vector3 visualTransformPosition = visualTransform.position;
            Vector3 handPosition = _hand.position;

            // Calculation from https://answers.unity.com/questions/1012381/absolute-angle-between-two-vectors-along-a-plane.html  
            Vector3 prevDir = (_previousPosition - visualTransformPosition).normalized;
            Vector3 newDir =  (handPosition - visualTransformPosition).normalized;
            // Axis is given in the visual's local space; this turns it into a world direction that
            // serves as the plane normal.
            Vector3 planeDir = (visualTransform.TransformPoint(Axis) - visualTransformPosition).normalized; 
            
            Vector3 projectedOldDir = Vector3.ProjectOnPlane(prevDir, planeDir);
            Vector3 projectedNewDir = Vector3.ProjectOnPlane(newDir, planeDir);
            
            // Both hand directions are flattened onto the plane across the axis, so only rotation
            // about the axis counts; e.g. CurrentAngle 50 plus a 15 degree sweep gives 65, clamped
            // to 60 when MaxAngle is 60.
            float angle = Vector3.SignedAngle(projectedOldDir, projectedNewDir, planeDir);
            CurrentAngle = Mathf.Clamp(angle + CurrentAngle, MinAngle, MaxAngle);

            // Check reach extreme angles
            if (Mathf.Abs(MinAngle - CurrentAngle) <= ExtremeAngleDetectionThreshold)
            {
                OnReachedMinAngle?.Invoke();
            }

            if (Mathf.Abs(MaxAngle - CurrentAngle) <= ExtremeAngleDetectionThreshold)
            {
                OnReachedMaxAngle?.Invoke();
            }

            CurrentValue = Mathf.InverseLerp(MinAngle, MaxAngle, CurrentAngle);

            // Invoked on every held frame, even when the hand has not moved.
            OnValueChanged?.Invoke(_currentValue);

            // The next frame's sweep is measured from this position.
            _previousPosition = handPosition;
        }

        public void OnGrabStart(GrabingContext context)
        {
            _hand = context.GameObject.transform;
            _previousPosition = _hand.position;
            IsHolding = true;
        }

        public void OnGrabEnd()
        {
            Reset();
            IsHolding = false;
            OnRelease?.Invoke();
        }

        private void Reset()
        {
            _hand = null;
            // Moves the grab collider back onto the visual, so the next grab starts from where the
            // handle now shows.
            _thisTransform.position = LeverHandleVisual.position;
            _thisTransform.rotation = LeverHandleVisual.rotation;
        }
    }
}
