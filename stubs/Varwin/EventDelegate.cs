// Stand-in for Varwin's EventDelegate: the delegate types of the events objects raise.
public static class EventDelegate
{
    public delegate void WrapperEventHandler(Varwin.Wrapper wrapper);

    public delegate void BoolEventHandler(bool value);

    public delegate void StringEventHandler(string value);

    public delegate void FloatEventHandler(float value);

    public delegate void CommonEventHandler();
}
