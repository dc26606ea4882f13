/*
 * Wraps a GameObject for the base Wrapper, caching its VarwinObjectDescriptor and the first
 * VarwinObject found under that descriptor.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;
namespace Varwin.Types.Door02_f5c7a7a7c9d04777bf4fa2bab4dcbca1
{
	public class Door02Wrapper : Varwin.Wrapper
	{
		public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly VarwinObject VarwinObject_0;

		public Door02Wrapper(GameObject gameObject) : base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
			// Passing true also searches inactive children, so a disabled VarwinObject is still
			// found.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
		}
	}
}
