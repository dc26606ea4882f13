/*
 * Declares a Varwin object type whose Start and Update hooks do nothing, and a wrapper that takes
 * a GameObject and looks up its descriptor and the Head component found under it.
 */
using Varwin;
using Varwin.Public;
using UnityEngine;

namespace Varwin.Types.Head_d3ba93e9c0bb4474b82c28920f64a617
{
    public class Head : VarwinObject
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }

    public partial class HeadWrapper : Wrapper
    {
        public readonly VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly Head Head_0;

        public HeadWrapper(GameObject gameObject) : base(gameObject)
        {
            VarwinObjectDescriptor = gameObject.GetComponent<VarwinObjectDescriptor>();
            // Passing true also searches inactive children; the cast throws if the first
            // VarwinObject found is not a Head, and gives null if none is found.
            Head_0 = (Head) VarwinObjectDescriptor.GetComponentInChildren<VarwinObject>(true);
        }
    }
}
