/*
 * Component that carries only a public grabbed flag for other code.
 */
using UnityEngine;

namespace LocalSockets
{
    public class GrabTargetOverride : MonoBehaviour
    {
        public bool IsGrabbed { get; set; }
    }
}
