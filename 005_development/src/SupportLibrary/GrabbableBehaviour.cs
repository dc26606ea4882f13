/*
 * Tracks whether the object is grabbed and passes grab start and end interaction contexts from the
 * Varwin input system on to UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class GrabbableBehaviour : MonoBehaviour, IGrabStartInteractionAware, IVarwinInputAware, IGrabEndInteractionAware
    {
        public bool IsGrabbed { get; private set; }

        public UnityEvent<GrabInteractionContext> OnGrabStartEvent;
        public UnityEvent<GrabInteractionContext> OnGrabEndEvent;

        public virtual void OnGrabStart(GrabInteractionContext context)
        {
            // The flag is set before the event is raised, so listeners already see the new state;
            // overrides must call the base method to keep IsGrabbed correct.
            IsGrabbed = true;
            OnGrabStartEvent?.Invoke(context);
        }

        public virtual void OnGrabEnd(GrabInteractionContext context)
        {
            IsGrabbed = false;
            OnGrabEndEvent?.Invoke(context);
        }
    }
}
