/*
 * Caches, at construction, the object's VarwinObjectDescriptor and the first VarwinObject found
 * beneath it, so later code can reach both without searching again.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;
using Object = System.Object;

namespace Varwin.Types.SMPropStatue01_b734c077a7254cee9bc77de14959ea6d
{
   public class SMPropStatue01Wrapper : Wrapper
   {
        public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly VarwinObject VarwinObject_0;

        public SMPropStatue01Wrapper(GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
			// Passing true includes inactive children in the search.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
        }
   }
}
