/*
 * Maps a grabbed handle onto the segment between two anchors as a 0..1 value, either continuous or
 * snapped to steps, and moves a visual handle along the segment to match. While the handle is
 * grabbed, Update projects the grab transform onto the segment and passes the ratio to
 * SetSliderValue. That method clamps and snaps the value, fires the edge and change events, and
 * places the visual. On release, or when CurrentValue is set, the grab transform is snapped back
 * onto the visual.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider), typeof(Rigidbody), typeof(HighlightOverrider))]
    public class SliderHandleBehaviour : MonoBehaviour, IGrabEndAware, IVarwinInputAware, IGrabStartAware
    {
        public enum SliderType
        {
            Free,
            Step
        }
        
        [SerializeField]
        private Transform _sliderHandleVisual;
        [SerializeField] 
        private float _edgeDetectionThreshold = 0.001f;
        
        public Transform MinAnchor;
        public Transform MaxAnchor;
        
        public SliderType SliderVariant;
        /// <summary>
        /// Number of equal intervals in Step mode; 4 gives the stops 0, 0.25, 0.5, 0.75 and 1.
        /// </summary>
        public float TotalSteps = 1;
        
        public UnityEvent<float> OnValueChanged;
        public UnityEvent OnMaxValueReached;
        public UnityEvent OnMinValueReached;
        
        private Transform _thisTransform;
        private bool _isGrabbing;

        private float _currentValue;
        private float _lastValue = -1f; // the value last set, so that an edge is told once on reaching it
        public float CurrentValue
        {
            get => _currentValue;
            set
            {
                _currentValue = value;
                SetSliderValue(_currentValue);
                ResetPosition();
            }
        }

        private void SetSliderValue(float value)
        {
            value = Mathf.Clamp01(value);
                value = SliderVariant == SliderType.Free ? value : GetNearestStepValue(value);

                // An edge event fires only when the value enters the threshold band from outside
                // it, so holding at an end does not repeat it; since _lastValue starts at -1, a
                // start value of 0 fires the min event once.
                if (System.Math.Abs(value - 1f) <= _edgeDetectionThreshold && System.Math.Abs(_lastValue - 1f) > _edgeDetectionThreshold)
                {
                    OnMaxValueReached?.Invoke();
                }
                else if (System.Math.Abs(value) <= _edgeDetectionThreshold && System.Math.Abs(_lastValue) > _edgeDetectionThreshold)
                {
                    OnMinValueReached?.Invoke();
                }
                
                _lastValue = value;
                OnValueChanged?.Invoke(value);
                var sliderFirstPoint = MinAnchor.position;
                var sliderSecondPoint = MaxAnchor.position;

                _sliderHandleVisual.position = Vector3.Lerp(sliderFirstPoint, sliderSecondPoint, value);
        }

        private void Start()
        {
            _thisTransform = transform;
            SetSliderValue(_currentValue);
            ResetPosition();
        }

        private void Update()
        {
            if (!_isGrabbing)
            {
                return;
            }
            
            
            // Project handle position onto slider points line, convert signed projection distance to value factor
            var sliderLineStart = MinAnchor.position;
            var sliderLineEnd = MaxAnchor.position;
            var handlePosition = _thisTransform.position;
            var projection = Vector3.Project(handlePosition - sliderLineStart, sliderLineEnd - sliderLineStart) + sliderLineStart;
            // Signed distance along the segment divided by its length: points beyond MinAnchor
            // give negative values and points beyond MaxAnchor give values above 1, which
            // SetSliderValue then clamps.
            _currentValue = Vector3.Dot(projection - sliderLineStart, (sliderLineEnd - sliderLineStart).normalized) / Vector3.Distance(sliderLineStart, sliderLineEnd);
            SetSliderValue(_currentValue);
        }

        public void OnGrabStart(GrabingContext context)
        {
            _isGrabbing = true;
        }

        public void OnGrabEnd()
        {
            _isGrabbing = false;
            ResetPosition();
        }

        private void ResetPosition()
        {
            transform.position = _sliderHandleVisual.position;
            transform.rotation = _sliderHandleVisual.rotation;
        }

        private float GetNearestStepValue(float value)
        {
            var step = 1 / TotalSteps;
            // delta is the offset from the nearest multiple of step; e.g. step 0.25 and value 0.6
            // give floor(2.9) = 2, so delta is 0.1 and the result is 0.5.
            var delta = value - Mathf.Floor(value / step + 0.5f) * step;

            // A value within delta of an end snaps straight to that end, e.g. 0.05 with step 0.25
            // has delta 0.05 and returns 0.
            if (value >= 1 - delta)
            {
                value = 1;
                delta = 0;
            }
            else if (value <= 0 + delta)
            {
                value = 0;
                delta = 0;
            }

            return value - delta;
        }
    }
}
