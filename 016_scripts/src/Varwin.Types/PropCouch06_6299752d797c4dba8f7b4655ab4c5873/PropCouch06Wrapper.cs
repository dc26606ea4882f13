/*
 * Wraps a couch GameObject by looking up its descriptor on the root and the first VarwinObject at
 * or below it, once, in the constructor.
 */
using Varwin.Public;
using UnityEngine;

namespace Varwin.Types.PropCouch06_6299752d797c4dba8f7b4655ab4c5873
{
    /// <summary>
    /// Диван
    /// </summary>
    public class PropCouch06Wrapper : global::Varwin.Wrapper
    {
        public readonly global::Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly global::Varwin.Public.VarwinObject VarwinObject_0;

        public PropCouch06Wrapper(GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<global::Varwin.Public.VarwinObjectDescriptor>();
            // The search starts from the descriptor's GameObject, and the true argument also
            // matches inactive children, so the descriptor must be present first.
            VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<global::Varwin.Public.VarwinObject>(true);
        }
    }
}
