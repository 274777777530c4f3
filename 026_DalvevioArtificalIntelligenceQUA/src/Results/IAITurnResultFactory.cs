using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    /// <summary>
    /// Factory to create new AI Turn results.
    /// </summary>
    public interface IAITurnResultFactory
    {
        /// <summary>
        /// Creates the specified agent.
        /// </summary>
        /// <param name="aiAgent">The agent.</param>
        /// <param name="currentRound">The current round.</param>
        IAITurnResult Create(IAIAgent aiAgent, int currentRound);
    }
}
