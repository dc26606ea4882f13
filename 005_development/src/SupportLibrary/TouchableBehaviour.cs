/*
 * Keeps a touched flag on a collider-bearing object and relays touch start and end to UnityEvents,
 * setting the flag before each event so listeners see it.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;
using UnityEngine.Events;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class TouchableBehaviour : MonoBehaviour, ITouchStartInteractionAware, ITouchEndInteractionAware
    {
        public UnityEvent<TouchInteractionContext> OnTouchStartEvent;
        public UnityEvent<TouchInteractionContext> OnTouchEndEvent;
        /// <summary>
        /// A single flag with no count, so any touch end clears it.
        /// </summary>
        public bool IsTouched { get; private set; }

        public virtual void OnTouchStart(TouchInteractionContext context)
        {
            IsTouched = true;
            OnTouchStartEvent?.Invoke(context);
        }

        public virtual void OnTouchEnd(TouchInteractionContext context)
        {
            IsTouched = false;
            OnTouchEndEvent?.Invoke(context);
        }
    }
}
