/*
 * Turns a touch or a use, whichever the serialized type selects, into a timed hold. While the
 * interaction lasts, progress rises from 0 to 1 over TimeToInteract seconds and is reported each
 * frame, and reaching 1 raises a success event. Ending early resets progress and raises an
 * interruption. Each enable resets progress, turns the collider off and turns it back on after a
 * delay. Disabling stops the coroutines.
 */
using System.Collections;
using SupportLibrary;
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibraryV2
{
    [RequireComponent(typeof(Collider))]
    public class DelayedInteraction : MonoBehaviour, ITouchStartAware, IVarwinInputAware, ITouchEndAware, IUseStartAware, IUseEndAware
    {
        public enum InteractionType
        {
            IsUsable,
            IsTouchable,
        }
        
        /// <summary>
        /// The progress step is 1/TimeToInteract per second: 2 gives 0.5 per second, so a hold
        /// completes after about 2 seconds. A value of 0 gives an infinite step, so the hold
        /// completes on the first frame.
        /// </summary>
        [field: SerializeField] public float TimeToInteract { get; protected set; } = 1f;
        [SerializeField] private InteractionType _currentInteractionType = InteractionType.IsTouchable;
        [SerializeField] private float _delayBeforeEnable = 1f;

        private float _progress;
        /// <summary>
        /// Set only when a hold completes, and read by EndInteraction to decide whether to raise
        /// the interruption event.
        /// </summary>
        private bool _isSuccess;
        private Collider _collider;
        private Coroutine _interactionHandleRoutine;

        public event EventDelegate.FloatEventHandler ProgressChanged;
        public event EventDelegate.CommonEventHandler DelayedInteractionSuccess;
        public event EventDelegate.CommonEventHandler DelayedInteractionInterrupted;
        public event EventDelegate.CommonEventHandler InteractionStarted;
        public event EventDelegate.CommonEventHandler InteractionEnded;

        private void Awake()
        {
            _collider = GetComponent<Collider>();
        }

        private void OnEnable()
        {
            Init();
            // Interaction cannot begin until _delayBeforeEnable seconds after each enable, because
            // Init has turned the collider off.
            StartCoroutine(EnableColliderWithDelay());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            // StopAllCoroutines also kills a running hold. Clearing its handle lets the next start
            // begin a new one, though no ended or interrupted event is raised here.
            _interactionHandleRoutine = null;
        }
        
        public void OnTouchStart()
        {
            StartInteraction(InteractionType.IsTouchable);
        }

        public void OnUseStart(UsingContext context)
        {
            StartInteraction(InteractionType.IsUsable);
        }
        
        public void OnTouchEnd()
        {
            EndInteraction(InteractionType.IsTouchable);
        }
        
        public void OnUseEnd()
        {
            EndInteraction(InteractionType.IsUsable);
        }

        private void Init()
        {
            _progress = 0f;
            _collider.enabled = false;
            
            ProgressChanged?.Invoke(_progress);
        }

        private void StartInteraction(InteractionType interactionType)
        {
            if (interactionType != _currentInteractionType)
            {
                return;
            }

            // This is raised on every matching start, but only one progress coroutine runs at a
            // time.
            InteractionStarted?.Invoke();
            
            if (_interactionHandleRoutine is null)
            {
                _interactionHandleRoutine = StartCoroutine(IncreaseProgressValue(1/TimeToInteract));
            }
        }
        
        private void EndInteraction(InteractionType interactionType)
        {
            if (interactionType != _currentInteractionType)
            {
                return;
            }

            // Ends with no running hold are ignored, including one arriving after a successful
            // hold has already ended itself.
            if (_interactionHandleRoutine is null)
            {
                return;
            } 
            
            _progress = 0;
            InteractionEnded?.Invoke();
            // StopCoroutine can also be called from inside the finishing coroutine itself, on the
            // success path.
            StopCoroutine(_interactionHandleRoutine);
            _interactionHandleRoutine = null;

            if (!_isSuccess)
            {
                DelayedInteractionInterrupted?.Invoke();
            }
        }

        private IEnumerator IncreaseProgressValue(float step)
        {
            _progress = 0f;
            // Resetting the success flag per hold makes an early end of a new hold count as
            // interrupted.
            _isSuccess = false;
            
            while (_progress < 1f)
            {
                _progress = Mathf.MoveTowards(_progress, 1f, step * Time.deltaTime);
                ProgressChanged?.Invoke(_progress);

                yield return null;
            }
            
            DelayedInteractionSuccess?.Invoke();
            _isSuccess = true;
            // Success is raised before _isSuccess is set. This call then raises InteractionEnded
            // and clears the handle, with no interruption because _isSuccess is now true.
            EndInteraction(_currentInteractionType);
        }

        private IEnumerator EnableColliderWithDelay()
        {
            yield return new WaitForSeconds(_delayBeforeEnable);
            _collider.enabled = true;
        }
    }
}
