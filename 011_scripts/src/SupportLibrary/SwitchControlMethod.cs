namespace SupportLibrary
{
    /// <summary>
    /// How switch in this element controls?
    /// </summary>
    public enum SwitchControlMethod
    {
        /// <summary>
        /// Use (Space) button
        /// </summary>
        OnUse,
        
        /// <summary>
        /// When interactible touches switch
        /// </summary>
        OnTouch,
        
        /// <summary>
        /// When pointer hovering on it (VR Ray/cabinet mouse click)
        /// </summary>
        OnPointer,
        
        /// <summary>
        /// Outer events.
        /// </summary>
        OnInternalAction
    }
}
