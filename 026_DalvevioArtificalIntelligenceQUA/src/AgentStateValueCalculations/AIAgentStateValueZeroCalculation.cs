/*
 * Supplies a calculation that maps every input to 0, through the single shared Instance.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueZeroCalculation : AnAIAgentStateValueCalculation
    {
        public static readonly AIAgentStateValueZeroCalculation Instance = new AIAgentStateValueZeroCalculation();

        private AIAgentStateValueZeroCalculation()
        {
        }

        public override float Calculate(float initialValue)
        {
            // Negative, positive and zero inputs all give 0.
            return 0;
        }

        public override string ToString()
        {
            return "Set To 0 (static)";
        }
    }
}
