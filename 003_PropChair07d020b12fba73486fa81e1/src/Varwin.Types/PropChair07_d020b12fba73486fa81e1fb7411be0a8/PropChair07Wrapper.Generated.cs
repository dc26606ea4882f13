/*
 * Wraps a scene object: the constructor reads the descriptor component on the object, then the
 * first VarwinObject found beneath it, and stores both in read-only fields.
 */
using System;
using Newtonsoft.Json;
using Varwin;
using Varwin.Public;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using LightType = Varwin.Public.LightType;

namespace Varwin.Types.PropChair07_d020b12fba73486fa81e1fb7411be0a8 
{
	///<summary>
	///PropChair07_d020b12fba73486fa81e1fb7411be0a8
	///</summary>
	public class PropChair07Wrapper : Wrapper 
	{
		public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly VarwinObject VarwinObject_0;

		public PropChair07Wrapper(GameObject gameObject) : base(gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
			// Passing true makes the search include inactive children, and Unity checks the
			// descriptor's own GameObject first.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
		}
	}
}
