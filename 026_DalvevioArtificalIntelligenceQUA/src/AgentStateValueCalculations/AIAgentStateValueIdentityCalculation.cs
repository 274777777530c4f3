/*
 * Implements the state value calculation that passes its input through unchanged, so 3.5 stays
 * 3.5. The private constructor means the shared Instance is the only object of this class.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueIdentityCalculation : AnAIAgentStateValueCalculation
    {
        public static readonly AIAgentStateValueIdentityCalculation Instance = new AIAgentStateValueIdentityCalculation();

        private AIAgentStateValueIdentityCalculation()
        {
        }

        public override float Calculate(float initialValue)
        {
            return initialValue;
        }

        public override string ToString()
        {
            return "Identity";
        }
    }
}
