namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    /// <summary>
    /// Identifies a group of triggers.
    /// </summary>
    public interface ITriggerScope
    {
        /// <summary>
        /// Decides whether a trigger in this scope is consumed for the given scope.
        /// </summary>
        bool ShouldBeConsumed(ITriggerScope scope);
    }
}
