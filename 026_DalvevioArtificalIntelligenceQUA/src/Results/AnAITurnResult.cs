using Dalvevio.ArtificalIntelligence.QUATAZA.Timings;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    /// <summary>
    /// Base for real turn results: it creates working timings, a logger, and empty plan and
    /// agent-data results. Subclasses decide how GetLastKnownPositions fills the points of
    /// interest.
    /// </summary>
    public abstract class AnAITurnResult : IAITurnResult
    {
        public int RoundCount { get; set; }

        public IAITurnProcessingTimings AITurnProcessingTimings { get; } = new AITurnProcessingTimings();
        public IAITurnLogger AITurnLogger { get; } = new AITurnLogger();
        public AIPlanExecutorResult AIPlanExecutorResult { get; } = new AIPlanExecutorResult();
        public AIAgentDataResult AgentDataResult { get; } = new AIAgentDataResult();

        /// <summary>
        /// Kept separate from construction, so callers choose when perception data is copied into
        /// the result.
        /// </summary>
        public abstract void GetLastKnownPositions();
    }
}
