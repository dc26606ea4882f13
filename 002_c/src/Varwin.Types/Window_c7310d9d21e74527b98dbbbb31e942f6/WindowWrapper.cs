/*
 * Wraps a Varwin game object, looking up once at construction its descriptor and the first
 * VarwinObject under that descriptor.
 */
using Varwin;
using UnityEngine;
using UnityEngine.Events;
using Varwin.Public;
using Varwin.PlatformAdapter;
using Varwin.WWW;
using Varwin.UI;

namespace Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6
{
    public class WindowWrapper : Varwin.Wrapper
    {
        public readonly Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly Varwin.Public.VarwinObject VarwinObject_0;

        public WindowWrapper(UnityEngine.GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<Varwin.Public.VarwinObjectDescriptor>();
            // Passing true also searches inactive children. This throws if the game object has no
            // descriptor.
            VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<Varwin.Public.VarwinObject>(true);
        }
    }
}
