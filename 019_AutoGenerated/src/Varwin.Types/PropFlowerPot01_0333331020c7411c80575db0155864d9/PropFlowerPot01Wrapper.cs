/*
 * Wraps a Unity GameObject, holding its VarwinObjectDescriptor component and the first
 * VarwinObject found under it.
 */
using UnityEngine;
using Varwin;
using Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9;
namespace Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9
{

	public class PropFlowerPot01Wrapper : Varwin.Wrapper
	{
		public readonly Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly Varwin.Public.VarwinObject VarwinObject_0;

		public PropFlowerPot01Wrapper(UnityEngine.GameObject gameObject) : base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<Varwin.Public.VarwinObjectDescriptor>();
			// Passing true makes the search include inactive children, and the descriptor's own
			// GameObject is checked before its descendants.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<Varwin.Public.VarwinObject>(true);
		}

	}

}
