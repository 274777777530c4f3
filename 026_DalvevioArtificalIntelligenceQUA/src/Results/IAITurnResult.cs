using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay;
using Dalvevio.ArtificalIntelligence.QUATAZA.Timings;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
	/// <summary>
	/// AI Turn result which gets produced by any IAIBehavior at the end of it's turn.
	/// A turn can get called many times in a round. The result gets produced on the last call of a round for a team.
	/// 
	/// This holds a log of a turn, which can contain just one processing loop or possibly more.
	/// </summary>
	public interface IAITurnResult
	{
        /// <summary>
        /// Gets the AI turn timing collection instance.
        /// </summary>
        IAITurnProcessingTimings AITurnProcessingTimings { get; }

        /// <summary>
        /// Gets the AI turn logger instance.
        /// </summary>		
        IAITurnLogger AITurnLogger { get; }

        /// <summary>
        /// Gets the ai plan executor result.
        /// </summary>
        /// <value>
        /// The ai plan executor result.
        /// </value>
        AIPlanExecutorResult AIPlanExecutorResult { get; }

        /// <summary>
        /// Gets the AI agent data result.
        /// </summary>
        /// <value>
        /// The AI agent data result.
        /// </value>
        AIAgentDataResult AgentDataResult { get; }

        /// <summary>
        /// Gets or sets the round count.
        /// </summary>
        int RoundCount { get; set; }

        /// <summary>
        /// Call this to update the agent data
        /// </summary>
        void GetLastKnownPositions();
	}
}
