/*
 * Maps a grabbed handle onto the segment between MinAnchor and MaxAnchor as a value from 0 to 1.
 * While grabbed, Update projects the grabbed object's position onto that segment and passes the
 * fraction to SetSliderValue. SetSliderValue clamps the fraction, snaps it to steps in Step mode,
 * raises the edge and change events, and moves the visual handle. On release, or when CurrentValue
 * is set, the grabbed object is put back onto the visual.
 */
using System;
using UnityEngine;
using Varwin;
using Varwin.Public;
using UnityEngine.Events;
using Math = System.Math;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(HighlightOverrider))]
    public class SliderHandleBehaviour : MonoBehaviour, IGrabEndInteractionAware, IVarwinInputAware, IGrabStartInteractionAware
    {
        public enum SliderType
        {
            Free,
            Step
        }

        [SerializeField] private Transform _sliderHandleVisual;
        public Transform MinAnchor;
        public Transform MaxAnchor;
        [SerializeField] private float _edgeDetectionThreshold = 0.001f;

        public SliderType SliderVariant = SliderType.Free;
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

        public bool IsGrabbed => _isGrabbing;

        public Transform HandleVisual => _sliderHandleVisual;

        private void SetSliderValue(float value)
        {
            value = Mathf.Clamp01(value);

            // Step mode rounds to the nearest multiple of 1 / TotalSteps.
            var newValue = SliderVariant == SliderType.Free ? value : GetNearestStepValue(value);
            
            // The edge events fire only when the value enters an edge; _lastValue starts at -1, so
            // a first value at 0 or 1 counts as entering.
            if (Math.Abs(newValue - 1f) <= _edgeDetectionThreshold && Math.Abs(_lastValue - 1f) > _edgeDetectionThreshold)
            {
                OnMaxValueReached?.Invoke();
            }
            else if (Math.Abs(newValue) <= _edgeDetectionThreshold && Math.Abs(_lastValue) > _edgeDetectionThreshold)
            {
                OnMinValueReached?.Invoke();
            }
            
            _lastValue = newValue;
            // Raised on every call, even when the value is unchanged, so once per frame while
            // grabbed.
            OnValueChanged?.Invoke(newValue);

            var minTransformPos = MinAnchor.position;
            var maxTransformPos = MaxAnchor.position;
            
            _sliderHandleVisual.position = Vector3.Lerp(minTransformPos, maxTransformPos, newValue);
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

            var minTransformPos = MinAnchor.position;
            var maxTransformPos = MaxAnchor.position;
            var projectedPosition = Vector3.Project(_thisTransform.position - minTransformPos,
                maxTransformPos - minTransformPos) + minTransformPos;
            // Dividing the signed length along the segment by its length gives the fraction.
            // Example: anchors at the origin and (2,0,0) with the grab point at (0.5,1,0) give
            // 0.25. The result can fall outside 0..1 and is clamped only inside SetSliderValue, so
            // _currentValue keeps the raw number.
            _currentValue = Vector3.Dot(projectedPosition - minTransformPos, (maxTransformPos - minTransformPos).normalized) /
                            Vector3.Distance(minTransformPos, maxTransformPos);

            SetSliderValue(_currentValue);
        }


        public void OnGrabStart(GrabInteractionContext context)
        {
            _isGrabbing = true;
        }


        public void OnGrabEnd(GrabInteractionContext context)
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
            // Example: TotalSteps 4 gives a step of 0.25; value 0.6 rounds to 0.5 with remainder
            // 0.1, and value 0.7 rounds to 0.75 with remainder -0.05.
            var remainder = value - Mathf.Floor(value / step + 0.5f) * step;

            if (value >= 1 - remainder)
            {
                value = 1f;
                remainder = 0;
            }
            else if (value <= 0 + remainder)
            {
                value = 0f;
                remainder = 0;
            }

            return value - remainder;
        }
    }
}
