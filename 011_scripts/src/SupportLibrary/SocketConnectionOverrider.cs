/*
 * Redirects the joint of any plug that connects to this object's SocketPoint so that it attaches
 * to a chosen Rigidbody instead. It subscribes to the socket's connect event on enable and on
 * entering any mode other than Edit, and the cached socket reference keeps it from subscribing
 * twice. It unsubscribes on destroy.
 */
using UnityEngine;
using Varwin;
using Varwin.SocketLibrary;
using Varwin.Public;

namespace SupportLibrary
{
    [RequireComponent(typeof(SocketPoint))]
    public class SocketConnectionOverrider : MonoBehaviour, ISwitchModeSubscriber
    {
        [SerializeField]
        private Rigidbody _overrideConnectionTo;

        private SocketPoint _socket;

        private void Awake()
        {
            if (!_overrideConnectionTo)
            {
                // Only logged; connections then keep the body the socket gave them.
                Debug.LogError($"{transform.root.name}.{GetType()}: Socket override target is not set!");
            }
        }

        private void OnEnable()
        {
            SubscribeSocketEvents();
        }

        private void OnDestroy()
        {
            if (_socket)
            {
                _socket.OnConnect -= OnConnect;
            }
        }

        public void OnSwitchMode(GameMode newMode, GameMode oldMode)
        {
            if (newMode == GameMode.Edit)
            {
                return;
            }
            
            SubscribeSocketEvents();
        }

        private void OnConnect(PlugPoint plug, SocketPoint socket)
        {
            if (!_overrideConnectionTo)
            {
                return;
            }

            // Replaces whatever body was set on the plug's joint when the connection was made.
            plug.Joint.connectedBody = _overrideConnectionTo;
        }

        private void SubscribeSocketEvents()
        {
            if (_socket)
            {
                return;
            }
            
            _socket = GetComponent<SocketPoint>();
            _socket.OnConnect += OnConnect;
        }
    }
}
