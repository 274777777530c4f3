/*
 * Supplies a calculation that discards its input and always yields 1, reached through a shared
 * Instance.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueOneCalculation : AnAIAgentStateValueCalculation
    {
        /// <summary>
        /// Unlike the Zero and MinusOne siblings, this field is not readonly, so code with access
        /// to it can assign a different object.
        /// </summary>
        public static AIAgentStateValueOneCalculation Instance = new AIAgentStateValueOneCalculation();

        private AIAgentStateValueOneCalculation()
        {
        }

        public override float Calculate(float initialValue)
        {
            return 1;
        }

        public override string ToString()
        {
            return "Set To 1 (static)";
        }
    }
}
