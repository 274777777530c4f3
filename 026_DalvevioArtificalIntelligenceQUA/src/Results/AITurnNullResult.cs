/*
 * Stands in as a turn result that records nothing. It uses null timings, a null logger and an
 * agent role of NO_ROLE, and GetLastKnownPositions does nothing, so callers can use it without
 * checking for null.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.ArtificalIntelligence.QUATAZA.Timings;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AITurnNullResult : IAITurnResult
    {
        public int RoundCount { get; set; }

        public IAITurnProcessingTimings AITurnProcessingTimings { get; } = new NullTimings();
        public IAITurnLogger AITurnLogger { get; } = new AITurnNullLogger();
        public AIPlanExecutorResult AIPlanExecutorResult { get; } = new AIPlanExecutorResult();
        public AIAgentDataResult AgentDataResult { get; } = new AIAgentDataResult() { Role = AIAgentRoles.NO_ROLE };

        public void GetLastKnownPositions()
        {
        }

        /// <summary>
        /// A single shared instance. RoundCount is settable, so a value written here is seen by
        /// every user of Instance.
        /// </summary>
        public static AITurnNullResult Instance = new AITurnNullResult();
    }
}
