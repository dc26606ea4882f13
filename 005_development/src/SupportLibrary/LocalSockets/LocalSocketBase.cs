/*
 * Component that tracks one side of a local plug/socket link: its connection state and key, plus
 * whether a hand is grabbing it. Start caches the required Collider as Trigger and finds or adds a
 * GrabTargetOverride on the root object, so Start must run before GrabStart or GrabEnd. GrabStart
 * and GrabEnd set both the root override's flag and this point's own IsGrabbed. Changes to
 * IsGrabbed raise GrabStateChanged on a later frame.
 */
using System.Collections;
using Varwin.PlatformAdapter.ControllerInteraction;

namespace SupportLibrary.LocalSockets
{
    using global::LocalSockets;
    using UnityEngine;
    
    [RequireComponent(typeof(Collider))]
    public class LocalSocketBase : MonoBehaviour
    {
        private GrabTargetOverride _grabTargetOverrider;
        private bool _isGrabbed;
        
        [field: SerializeField]
        public string ConnectionKey { get; set; }
        
        public bool IsConnected { get; set; }
        public LocalSocketBase ConnectedPoint { get; set; }
        public Collider Trigger { get; set; }
        public bool CanConnect { get; set; } = true;

        public event EventDelegate.BoolEventHandler GrabStateChanged;

        public bool IsGrabbed
        {
            get => _isGrabbed;

            set
            {
                // Setting the same value again does nothing, so GrabStateChanged fires only on a
                // real change.
                if (value == _isGrabbed)
                {
                    return;
                }

                _isGrabbed = value;
                
                // The new value is still stored while the object is inactive, but no event is
                // raised because a coroutine cannot start on an inactive object.
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }
                
                StartCoroutine(InvokeGrabChangedRoutine());
            }
        }
        
        public ControllerHand GrabHand { get; private set; }
        
        public System.Action<LocalSocketBase, bool, string> OnConnected;
        public System.Action<LocalSocketBase, bool, string> OnDisconnected;

        private IEnumerator InvokeGrabChangedRoutine()
        {
            // Waits one frame, then reports the value current at that moment.
            yield return null;
            GrabStateChanged?.Invoke(_isGrabbed);
        }
        
        private void Start()
        {
            var root = transform.root.gameObject;
            Trigger = GetComponent<Collider>();

            _grabTargetOverrider = root.GetComponent<GrabTargetOverride>();
            
            if (_grabTargetOverrider == null)
            {
                _grabTargetOverrider = root.AddComponent<GrabTargetOverride>();
            }
        }
        
        public virtual void GrabStart(Varwin.GrabingContext context)
        {
            _grabTargetOverrider.IsGrabbed = true;
            
            IsGrabbed = true;
            GrabHand = context.Hand;
        }

        public virtual void GrabEnd()
        {
            // The root stays marked as grabbed while the connected partner is still held, so
            // releasing one side of a held pair leaves it flagged.
            if (ConnectedPoint == null || !ConnectedPoint.IsGrabbed)
            {
                _grabTargetOverrider.IsGrabbed = false;
            }
            IsGrabbed = false;
            GrabHand = default(ControllerHand);
        }
    }
}
