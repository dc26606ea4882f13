/*
 * Options for how a switch is triggered and how it steps through states.
 */
namespace SupportLibrary
{
    public enum SwitchControlMethod
    {
        OnUse,
        OnTouch,
        OnPointer,
        OnInternalAction
    }

    public enum SwitchCycleBehaviour
    {
        Cycle,
        PingPong
    }
}
