using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.BehaviorController;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.ResourceHandling;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Services;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StatusValues;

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
