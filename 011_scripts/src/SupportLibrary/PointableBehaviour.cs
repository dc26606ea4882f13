/*
 * Tracks pointer press and focus state and forwards each Varwin pointer callback to its UnityEvent
 * after updating that state. Moving the pointer out while pressed stores the press and clears
 * IsPressed, and the next pointer in restores it.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;
using UnityEngine.Events;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class PointableBehaviour : MonoBehaviour, IPointerDownAware, IVarwinInputAware, IPointerUpAware, IPointerInAware, IPointerOutAware
    {
        public UnityEvent OnPointerUpEvent;
        public UnityEvent OnPointerDownEvent;
        public UnityEvent OnPointerInEvent;
        public UnityEvent OnPointerOutEvent;

        public bool IsPressed { get; private set; }
        public bool IsInFocus { get; private set; }

        /// <summary>
        /// Press state stored by OnPointerOut and consumed by the next OnPointerIn.
        /// </summary>
        private bool _tempPressed;
        
        public virtual void OnPointerUp()
        {
            IsPressed = false;
            OnPointerUpEvent?.Invoke();
        }

        public virtual void OnPointerDown()
        {
            IsPressed = true;
            OnPointerDownEvent?.Invoke();
        }

        public virtual void OnPointerIn()
        {
            // Example: down, out, in leaves IsPressed true again; clearing the stored value means
            // a later in does not restore it.
            IsPressed = _tempPressed;
            _tempPressed = false;
            IsInFocus = true;
            OnPointerInEvent?.Invoke();
        }

        public virtual void OnPointerOut()
        {
            _tempPressed = IsPressed;
            IsPressed = false;
            IsInFocus = false;
            OnPointerOutEvent?.Invoke();
        }
    }
}
