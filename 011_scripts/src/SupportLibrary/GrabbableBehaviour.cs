/*
 * Tracks whether the object is held. IsGrabbed is set on grab start and end callbacks, and each
 * callback is forwarded to a UnityEvent, with the start event carrying the grab context. Both
 * methods are virtual so subclasses can extend them.
 */
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class GrabbableBehaviour : MonoBehaviour, IGrabStartAware, IVarwinInputAware, IGrabEndAware
    {
        public bool IsGrabbed { get; private set; }
        
        public UnityEvent<GrabingContext> OnGrabStartEvent;   
        public UnityEvent OnGrabEndEvent;  

        public virtual void OnGrabStart(GrabingContext context)
        {
            IsGrabbed = true;
            OnGrabStartEvent?.Invoke(context);
        }

        public virtual void OnGrabEnd()
        {
            IsGrabbed = false;
            OnGrabEndEvent?.Invoke();
        }
    }
}
