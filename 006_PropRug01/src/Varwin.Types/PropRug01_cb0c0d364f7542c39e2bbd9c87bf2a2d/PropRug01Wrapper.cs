/*
 * Wraps a Unity game object by looking up, once at construction, its VarwinObjectDescriptor and
 * the first VarwinObject found beneath that descriptor.
 */
using UnityEngine;
using Varwin;
using Varwin.PUN;
using Varwin.Public;
using Varwin.Core.Adapters;
using Varwin.Data;
using Varwin.Data.ObjectSpecification;
using Varwin.ForTypeScript;
using Varwin.Localization;
using Varwin.Log;
using Varwin.Models.Data;
using Varwin.Registered;
using Varwin.Types;
using Varwin.UI;
using Varwin.Services;
using Varwin.DefaultAssets;

namespace Varwin.Types.PropRug01_cb0c0d364f7542c39e2bbd9c87bf2a2d
{
	public class PropRug01Wrapper : Wrapper
	{
		public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
		public readonly VarwinObject VarwinObject_0;


		

		public PropRug01Wrapper(GameObject gameObject) : base (gameObject)
		{
			VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
			// The descriptor found above must exist, since this search starts from it; passing
			// true also searches inactive children.
			VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);

		

		}
	}
}
