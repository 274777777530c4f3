/*
 * Per-turn context carrying the acting agent, the round number and the turn result through
 * background processing.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    internal class AITurnThreadContext : IBackgroundThreadContext
    {
        public IAIAgent ActingAgent { get; set; }
        public int CurrentRound { get; set; }
        public IAITurnResult TurnResult { get; set; }
    }
}
