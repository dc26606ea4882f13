// Stand-in for Unity's UnityEngine.XR device queries. There are no devices: the host says which nodes
// are present.
using System.Collections.Generic;

namespace UnityEngine.XR
{
    public enum XRNode
    {
        Head = 3,
        LeftHand = 4,
        RightHand = 5,
        TrackingReference = 7
    }

    public struct InputDevice
    {
        public bool isValid { get; internal set; }
    }

    public static class InputDevices
    {
        private static readonly HashSet<XRNode> Present = new HashSet<XRNode>();

        public static InputDevice GetDeviceAtXRNode(XRNode node) => new InputDevice { isValid = Present.Contains(node) };

        // The host's part: a device appears at the node, or goes.
        public static void SetDevicePresent(XRNode node, bool present)
        {
            if (present)
            {
                Present.Add(node);
            }
            else
            {
                Present.Remove(node);
            }
        }
    }
}
