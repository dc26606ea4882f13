/*
 * Holds the connection state for one end of a local socket link: its key, connected flag, partner
 * point and the callbacks that LocalSocketManager invokes. It also tracks grab state and mirrors
 * it onto a GrabTargetOverride on the root object. Start finds or adds that override, so Start
 * must run before GrabStart or GrabEnd. Changes to IsGrabbed raise GrabStateChanged one frame
 * later, through a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using Varwin;
using Varwin.PlatformAdapter.ControllerInteraction;
using LocalSockets;

namespace SupportLibrary.LocalSockets
{
    [RequireComponent(typeof(Collider))]
    public class LocalSocketBase : MonoBehaviour
    {
        [field: SerializeField] public string ConnectionKey { get; set; }

        public bool IsConnected { get; set; }

        public bool CanConnect { get; set; } = true;
        public LocalSocketBase ConnectedPoint { get; set; }

        public Collider Trigger { get; set; }

        /// <summary>
        /// LocalSocketManager invokes this after linking, passing the partner point plus the silent
        /// flag and key given to Connect.
        /// </summary>
        public Action<LocalSocketBase, bool, string> OnConnected;
        public Action<LocalSocketBase, bool, string> OnDisconnected;

        public event EventDelegate.BoolEventHandler GrabStateChanged;
        
        private GrabTargetOverride _grabTargetOverrider;
        private bool _isGrabbed;

        public bool IsGrabbed
        {
            get => _isGrabbed;
            set
            {
                // Assigning the current value again returns here, so GrabStateChanged fires only
                // when the value actually changes.
                if (value == _isGrabbed)
                    return;

                _isGrabbed = value;

                // On an inactive object the field still updates, but no event is raised because a
                // coroutine cannot start there.
                if (!gameObject.activeInHierarchy)
                    return;

                StartCoroutine(InvokeGrabChangedRoutine());
            }
        }

        public ControllerHand GrabHand { get; private set; }

        IEnumerator InvokeGrabChangedRoutine()
        {
            // The one-frame wait means listeners see the change on the next frame, not inside
            // GrabStart or GrabEnd.
            yield return null;
            GrabStateChanged?.Invoke(_isGrabbed);
        }

        private void Start()
        {
            var rootGameObject = transform.root.gameObject;
            
            Trigger = GetComponent<Collider>();
            _grabTargetOverrider = rootGameObject.GetComponent<GrabTargetOverride>();
            if (_grabTargetOverrider == null)
            {
                _grabTargetOverrider = rootGameObject.AddComponent<GrabTargetOverride>();
            }
        }

        public virtual void GrabStart(GrabingContext context)
        {
            _grabTargetOverrider.IsGrabbed = true;
            IsGrabbed = true;
            GrabHand = context.Hand;
        }

        public virtual void GrabEnd()
        {
            // The shared root override stays grabbed while the connected partner is still held, so
            // releasing one of two held, joined points does not release the root.
            if (ConnectedPoint == null || !ConnectedPoint.IsGrabbed)
            {
                _grabTargetOverrider.IsGrabbed = false;
            }
            IsGrabbed = false;
            GrabHand = default;
        }
    }
}
