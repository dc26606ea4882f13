/*
 * Wraps a Unity game object by fetching its object descriptor, then the first VarwinObject found
 * on or beneath that descriptor, once at construction.
 */
namespace Varwin.Types.PropSingleBedYellow_1b55822b4278419ba047e84fe1aed360
{
    public class PropSingleBedYellowWrapper : Varwin.Wrapper
    {
        public readonly Varwin.Public.VarwinObjectDescriptor VarwinObjectDescriptor;
        public readonly Varwin.Public.VarwinObject VarwinObject_0;

        public PropSingleBedYellowWrapper(UnityEngine.GameObject gameObject) : 
                base(gameObject)
        {
            this.VarwinObjectDescriptor = gameObject.GetComponent<Varwin.Public.VarwinObjectDescriptor>();
            // This searches from the descriptor fetched just above, so that lookup must come
            // first. Passing true also matches inactive children, so a disabled child still fills
            // the field.
            this.VarwinObject_0 = VarwinObjectDescriptor.GetComponentInChildren<Varwin.Public.VarwinObject>(true);
        }
    }
}
