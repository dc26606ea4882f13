// Stand-in for Varwin's socket library: a plug point joins a socket point on a joint. The host connects
// them, as the player's socket system does when a plug is brought to its socket.
using System;
using UnityEngine;

namespace Varwin.SocketLibrary
{
    public class PlugPoint : MonoBehaviour
    {
        public Joint Joint { get; internal set; }
        public SocketPoint Socket { get; internal set; }
        public bool IsFree => !Socket;
    }

    public class SocketPoint : MonoBehaviour
    {
        public event Action<PlugPoint, SocketPoint> OnConnect;

        // The plug's object is joined to the socket's rigidbody.
        public void Connect(PlugPoint plug)
        {
            plug.Joint = plug.GetComponent<Joint>() ?? plug.gameObject.AddComponent<Joint>();
            plug.Joint.connectedBody = GetComponentInParent<Rigidbody>();
            plug.Socket = this;
            OnConnect?.Invoke(plug, this);
        }
    }
}
