using UnityEngine;

namespace SupportLibrary.LocalSockets
{
    /// <summary>
    /// Socket end of a local connection. A plug's object is placed at its Anchor.
    /// </summary>
    public class LocalSocket : LocalSocketBase
    {
        /// <summary>
        /// Where the connected plug's object sits, relative to the socket.
        /// </summary>
        [field: SerializeField] public Transform Anchor { get; set; }
    }
}
