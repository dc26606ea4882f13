/*
 * Component that holds a grabbed flag for other code to set and read.
 */
using UnityEngine;
using SupportLibrary.LocalSockets;


namespace LocalSockets
{
    public class GrabTargetOverride : MonoBehaviour
    {
        public bool IsGrabbed { get; set; }
    }

}
