namespace SupportLibrary.LocalSockets
{
    using UnityEngine;

    /// <summary>
    /// Receiving end of a local connection. It adds only an anchor.
    /// </summary>
    public class LocalSocket : LocalSocketBase
    {
        // Where the plug's object sits in the socket.
        [field: SerializeField]
        public Transform Anchor { get; set; }
    }
}
