namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
    /// <summary>
    /// An event that triggers wait for. A trigger fires when its stored event Equals the one
    /// raised, so implementations override equality.
    /// </summary>
    public interface ITriggerEvent
    {
    }
}
