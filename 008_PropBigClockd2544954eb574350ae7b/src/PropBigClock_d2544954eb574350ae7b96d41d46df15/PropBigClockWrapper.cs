/*
 * Wraps a prop GameObject, looking up its VarwinObjectDescriptor and first VarwinObject once, at
 * construction.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;

namespace Varwin.Types.PropBigClock_d2544954eb574350ae7b96d41d46df15
{
	public class PropBigClockWrapper : Varwin.Wrapper
	{
		public readonly Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly Varwin.Public.VarwinObject VarwinObject_0;

		public PropBigClockWrapper(GameObject gameObject) : base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<Varwin.Public.VarwinObjectDescriptor>();
			// The true argument makes the search include inactive children, and the descriptor's
			// own GameObject is searched first.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<Varwin.Public.VarwinObject>(true);
		}
	}
}
