/*
 * Tracks pointer press and focus state on a collider-bearing object and relays each pointer
 * interaction to a matching UnityEvent, updating state before invoking. On leaving focus the press
 * is stashed and cleared, and pointing back in restores it.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;
using UnityEngine.Events;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class PointableBehaviour : MonoBehaviour, IPointerDownInteractionAware, IPointerUpInteractionAware, IPointerInInteractionAware, IPointerOutInteractionAware
    {
        public UnityEvent<PointerInteractionContext> OnPointerUpEvent;
        public UnityEvent<PointerInteractionContext> OnPointerDownEvent;
        public UnityEvent<PointerInteractionContext> OnPointerInEvent;
        public UnityEvent<PointerInteractionContext> OnPointerOutEvent;
        public bool IsPressed { get; private set; }
        public bool IsInFocus { get; private set; }

        /// <summary>
        /// Holds IsPressed from the last pointer-out, and the next pointer-in reads and clears it.
        /// </summary>
        private bool _tempPressed;

        public virtual void OnPointerUp(PointerInteractionContext context)
        {
            // Leaves the stash alone, so a press saved by an earlier pointer-out still comes back
            // on the next pointer-in.
            IsPressed = false;
            OnPointerUpEvent?.Invoke(context);
        }

        public virtual void OnPointerDown(PointerInteractionContext context)
        {
            IsPressed = true;
            OnPointerDownEvent?.Invoke(context);
        }

        public virtual void OnPointerIn(PointerInteractionContext context)
        {
            // For example, down sets true, out stashes true and clears it, and in restores true
            // and resets the stash.
            IsPressed = _tempPressed;
            _tempPressed = false;
            IsInFocus = true;
            OnPointerInEvent?.Invoke(context);
        }

        public virtual void OnPointerOut(PointerInteractionContext context)
        {
            _tempPressed = IsPressed;
            IsPressed = false;
            IsInFocus = false;
            OnPointerOutEvent?.Invoke(context);
        }
    }
}
