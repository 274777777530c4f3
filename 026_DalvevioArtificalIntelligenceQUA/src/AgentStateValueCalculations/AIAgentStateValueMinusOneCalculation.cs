/*
 * Supplies a state value calculation that ignores its input and always yields -1, through the one
 * shared Instance that the private constructor allows.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueMinusOneCalculation : AnAIAgentStateValueCalculation
    {
        public static readonly AIAgentStateValueMinusOneCalculation Instance = new AIAgentStateValueMinusOneCalculation();

        private AIAgentStateValueMinusOneCalculation()
        {
        }

        public override float Calculate(float initialValue)
        {
            // The argument is discarded, so inputs of 5 and -7 both become -1.
            return -1;
        }

        public override string ToString()
        {
            return "Set To -1 (static)";
        }
    }
}
