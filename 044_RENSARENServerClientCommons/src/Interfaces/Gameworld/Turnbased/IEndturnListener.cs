using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface is used to end the turn of an agent.
    /// </summary>
    public interface IEndturnListener
    {
        /// <summary>
        /// Event to be fired when a turn is over.
        /// </summary>
        /// <param name="agentDeselectionVisualizationEvent">The event to hand to visualization.</param>
        void EndAgentsTurn(AgentDeselectionVisualizationEvent agentDeselectionVisualizationEvent);
    }
}
