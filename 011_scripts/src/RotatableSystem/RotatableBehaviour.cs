/*
 * Moves and spins a mesh between an unscrewed and a screwed pose when a grabbed tool with a
 * matching key enters its trigger, or when Toggle, Screw or Unscrew is called. Each change runs as
 * a coroutine that blends the local position, rotates around an axis, then records the new state
 * and raises the events. IsBusy keeps the animations from overlapping. The object's grabbable flag
 * is turned off while screwing and restored on unscrewing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Varwin.SocketLibrary;

namespace RotatableSystem
{
    public class RotatableBehaviour : RotatableSystemObject
    {
        [Header("Behaviour")]
        [FormerlySerializedAs("SetGrabbableOnUnscrewed")]
        [SerializeField]
        protected bool _setGrabbableOnUnscrewed = true;
        [SerializeField]
        protected bool _changeGrabbable = true;

        [FormerlySerializedAs("CanScrew")]
        [SerializeField]
        protected bool _canScrew = true;
        public bool CanScrew
        {
            get => _canScrew;
            set => _canScrew = value;
        }
        public bool IsScrewed { get; protected set; }

        [Header("Required")]
        [FormerlySerializedAs("meshForAnimation")]
        [SerializeField]
        private GameObject _meshForAnimation;
        [FormerlySerializedAs("startPoint")]
        [SerializeField]
        private Transform _startPoint;
        [FormerlySerializedAs("endPoint")]
        [SerializeField]
        private Transform _endPoint;
        [FormerlySerializedAs("direction")]
        [SerializeField]
        private RotationDirection _direction;

        [Header("Optional")]
        [FormerlySerializedAs("plugPoint")]
        [SerializeField]
        private PlugPoint _plugPoint;

        [Header("Rotation")]
        [FormerlySerializedAs("speedRotate")]
        [SerializeField]
        protected float _speedRotate = 200f;
        [FormerlySerializedAs("timeMove")]
        [SerializeField]
        protected float _timeMove = 1f;
        [FormerlySerializedAs("rotationAxis")]
        [SerializeField]
        private Vector3 _rotationAxis = Vector3.up;

        [Header("Events")]
        public UnityEvent onScrewedEvent;
        public UnityEvent onUnscrewedEvent;
        public UnityEvent<bool> onStateChangeEvent;

        /// <summary>
        /// Set for the length of an animation so that a second coroutine exits at once instead of
        /// fighting over the mesh.
        /// </summary>
        protected bool IsBusy;

        /// <summary>
        /// Saved when screwing begins, and read back on unscrewing unless _setGrabbableOnUnscrewed
        /// forces true.
        /// </summary>
        private bool _prevGrabbableState;
        /// <summary>
        /// Both target positions are offsets from this, so Awake must run before any animation.
        /// </summary>
        private Vector3 _startLocalPosition;

        private void Awake()
        {
            _startLocalPosition = _meshForAnimation.transform.localPosition;
        }

        private void OnTriggerEnter(Collider other)
        {
            RotatorBehaviour rotatorBehaviour = other.GetComponentInParent<RotatorBehaviour>();

            // The touch is ignored unless the other collider belongs to a grabbed rotator with the
            // same key, screwing is allowed, no animation is running, and any assigned plug point
            // is not free.
            if (!rotatorBehaviour || !rotatorBehaviour.MatchKey(_key) || !rotatorBehaviour.InteractableObjectBehaviour.IsGrabbed || !_canScrew || IsBusy || (_plugPoint && _plugPoint.IsFree))
            {
                return;
            }

            // The rotator is told the state the toggle is heading to, before the animation starts.
            rotatorBehaviour.OnRotate(this, !IsScrewed);

            Toggle();
        }

        public void Toggle()
        {
            if (!_canScrew)
            {
                return;
            }
            StartCoroutine(StartMovingAnimation(!IsScrewed));
        }

        public void Screw()
        {
            if (IsScrewed || !_canScrew)
            {
                return;
            }

            StartCoroutine(StartMovingAnimation(true));
        }

        public void Unscrew()
        {
            if (!IsScrewed || !_canScrew)
            {
                return;
            }

            StartCoroutine(StartMovingAnimation(false));
        }

        protected void SetStateWithoutAnimation(bool state)
        {
            // The state is applied at once, with no IsBusy check and none of the events.
            Vector3 nextPosition = state ? ScrewedLocalPosition : UnscrewedLocalPosition;
            _meshForAnimation.transform.localPosition = nextPosition;
            ChangeGrabbable(!state);
            IsScrewed = state;
        }

        private void ChangeGrabbable(bool state)
        {
            if (!_changeGrabbable)
            {
                return;
            }

            // Screwing passes false here: the current flag is saved before grabbing is turned off.
            if (!state)
            {
                _prevGrabbableState = InteractableObjectBehaviour.IsGrabbable;
                InteractableObjectBehaviour.IsGrabbable = false;
                return;
            }

            InteractableObjectBehaviour.IsGrabbable = _setGrabbableOnUnscrewed || _prevGrabbableState;
        }

        protected System.Collections.IEnumerator StartMovingAnimation(bool state)
        {
            if (IsBusy || (_plugPoint && _plugPoint.IsFree))
            {
                yield break;
            }

            ChangeGrabbable(!state);

            IsBusy = true;
            Vector3 currentPos = _meshForAnimation.transform.localPosition;
            Vector3 delta = state ? ScrewedLocalPosition : UnscrewedLocalPosition;
            float currentTime = 0;
            // The sign combines the state and the direction: with 200, unscrewing to the Left
            // gives (-200) * (-1) = 200 degrees per second.
            float rotationSpeed = (state ? _speedRotate : -_speedRotate) * (_direction == RotationDirection.Right ? 1 : -1);
            while (currentTime < _timeMove)
            {
                // The blend fraction runs from 0 toward 1; if _timeMove is 0 or less, the loop is
                // skipped and only the final snap happens.
                _meshForAnimation.transform.localPosition = Vector3.Lerp(currentPos, delta, currentTime / _timeMove);
                // The step scales with the frame time, so the total turn is about speed times
                // _timeMove, for example 200 degrees over 1 second.
                _meshForAnimation.transform.Rotate(_rotationAxis * (rotationSpeed * Time.deltaTime));
                currentTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // The position is snapped because the last loop pass stops short of a fraction of 1.
            _meshForAnimation.transform.localPosition = delta;

            // IsScrewed changes only here, so during the animation Screw and Unscrew still see the
            // old state and are turned away by IsBusy.
            IsScrewed = state;
            CallEventByState();

            IsBusy = false;
        }

        private void CallEventByState()
        {
            if (IsScrewed)
            {
                OnScrewed();
            }
            else
            {
                OnUnscrewed();
            }

            OnStateChange(IsScrewed);
        }

        /// <summary>
        /// The travel is the start-to-end point offset: start (0,1,0) and end (0,0.2,0) move the
        /// mesh by (0,-0.8,0) from its start position.
        /// </summary>
        private Vector3 ScrewedLocalPosition =>
            _startLocalPosition + (_endPoint.transform.localPosition - _startPoint.transform.localPosition);
        private Vector3 UnscrewedLocalPosition => _startLocalPosition;

        protected virtual void OnScrewed()
        {
            onScrewedEvent?.Invoke();
        }

        protected virtual void OnUnscrewed()
        {
            onUnscrewedEvent?.Invoke();
        }

        protected virtual void OnStateChange(bool state)
        {
            onStateChangeEvent?.Invoke(state);
        }

        [System.Serializable]
        public enum RotationDirection
        {
            Right,
            Left
        }
    }
}
