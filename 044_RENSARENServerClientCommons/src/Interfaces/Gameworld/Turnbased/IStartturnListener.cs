using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface is used to start the turn of an agent.
    /// </summary>
    public interface IStartturnListener
    {
        /// <summary>
        /// Starts the turn of an agent.
        /// </summary>
        /// <param name="agent">The agent that becomes available for this turn.</param>
        /// <param name="agentSelectionVisualization">The visualization event.</param>
        void StartAgentsTurn(Agent agent, AgentSelectionVisualizationEvent agentSelectionVisualization);
    }
}
