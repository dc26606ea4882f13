namespace SupportLibrary
{
    /// <summary>
    /// What a switch does after reaching its maximum value.
    /// </summary>
    public enum SwitchCycleBehaviour
    {
        /// <summary>
        /// After reaching maximum, switch will go to minimum value and start again
        /// </summary>
        Cycle,
        
        /// <summary>
        /// After reaching maximum, switch will go backwards, until reaching minimum
        /// </summary>
        PingPong,
    }
}
