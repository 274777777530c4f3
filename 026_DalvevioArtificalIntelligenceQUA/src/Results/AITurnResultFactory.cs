/*
 * Creates a turn result for an agent and stamps it with the round number passed in.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AITurnResultFactory : IAITurnResultFactory
    {
        public IAITurnResult Create(IAIAgent aiAgent, int currentRound)
        {
            // The round count is set by an object initializer after the constructor has taken the
            // agent.
            return new AITurnResult(aiAgent) {RoundCount = currentRound};
        }
    }
}
