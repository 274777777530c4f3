using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
    /// <summary>
    /// Team commander extension for commanders with agents
    /// </summary>
    public interface IAgentAITeamCommander
    {
        /// <summary>
        /// Gets the commanding agent.
        /// </summary>
        IAIAgent CommandingAgent { get; }

        /// <summary>
        /// Is the commanding agent verified ok to use?
        /// </summary>
        bool CommandingAgentVerified { get; }

        /// <summary>
        /// Is the commanding agent alive?
        /// </summary>
        bool CommandingAgentAlive { get; }

    }
}
