/*
 * Keeps a using flag on a collider-bearing object and relays use start and end to UnityEvents,
 * setting the flag before each event so listeners see it.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;
using UnityEngine.Events;

namespace SupportLibrary
{
    [RequireComponent(typeof(Collider))]
    public class UsableBehaviour : MonoBehaviour, IUseStartInteractionAware, IUseEndInteractionAware
    {
        public UnityEvent<UseInteractionContext> OnUseStartEvent;
        public UnityEvent<UseInteractionContext> OnUseEndEvent;
        /// <summary>
        /// A single flag with no count, so any use end clears it.
        /// </summary>
        public bool IsUsing { get; private set; }

        public virtual void OnUseStart(UseInteractionContext context)
        {
            IsUsing = true;
            OnUseStartEvent?.Invoke(context);
        }

        public virtual void OnUseEnd(UseInteractionContext context)
        {
            IsUsing = false;
            OnUseEndEvent?.Invoke(context);
        }
    }
}
