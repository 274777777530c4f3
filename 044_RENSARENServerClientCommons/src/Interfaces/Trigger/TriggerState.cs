namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    /// <summary>
    /// The state of a trigger.
    /// </summary>
    public enum TriggerState
    {
        /// <summary>
        /// Explicit values stay fixed.
        /// </summary>
        Ready = 0,
        Active = 1,
        Spent = 2
    }
}
