/*
 * Tracks whether the object is in use and forwards Varwin use start and end callbacks to
 * UnityEvents; the start event passes on the UsingContext it received. IsUsing is updated before
 * each event fires.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;
using UnityEngine.Events;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class UsableBehaviour : MonoBehaviour, IUseStartAware, IVarwinInputAware, IUseEndAware
    {
        public UnityEvent<UsingContext> OnUseStartEvent;
        public UnityEvent OnUseEndEvent;
        
        public bool IsUsing { get; private set; }

        public virtual void OnUseStart(UsingContext context)
        {
            IsUsing = true;
            OnUseStartEvent?.Invoke(context);
        }

        public virtual void OnUseEnd()
        {
            IsUsing = false;
            OnUseEndEvent?.Invoke();
        }
    }
}
