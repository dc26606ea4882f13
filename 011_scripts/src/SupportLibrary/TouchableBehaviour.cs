/*
 * Mirrors Varwin touch start and end callbacks into IsTouched and forwards each to its UnityEvent,
 * setting the flag before invoking so listeners already see the new state.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;
using UnityEngine.Events;

namespace SupportLibrary
{ 
    [RequireComponent(typeof(Collider))]
    public class TouchableBehaviour : MonoBehaviour, ITouchStartAware, IVarwinInputAware, ITouchEndAware
    {
        public UnityEvent OnTouchStartEvent;
        public UnityEvent OnTouchEndEvent;
        
        public bool IsTouched { get; private set; }

        public virtual void OnTouchStart()
        {
            IsTouched = true;
            OnTouchStartEvent?.Invoke();
        }
        
        public virtual void OnTouchEnd()
        {
            IsTouched = false;
            OnTouchEndEvent?.Invoke();
        }
    }
}
