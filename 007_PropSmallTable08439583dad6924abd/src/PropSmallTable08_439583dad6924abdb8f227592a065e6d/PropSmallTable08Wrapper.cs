/*
 * Wraps a Unity GameObject and, when it is built, caches the object's VarwinObjectDescriptor and
 * the first VarwinObject found beneath that descriptor.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace Varwin.Types.PropSmallTable08_439583dad6924abdb8f227592a065e6d
{
    public class PropSmallTable08Wrapper: Wrapper
    {
        public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly VarwinObject VarwinObject_0;

        public PropSmallTable08Wrapper(GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
            // Passing true lets the search include inactive children, and the descriptor's own
            // GameObject is checked first.
            VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
        }
    }
}
