/*
 * Replaces a state value with a constant chosen at construction, unlike the Zero, One and MinusOne
 * calculations, whose results are fixed.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueSetToValueCalculation : AnAIAgentStateValueCalculation
    {
        private readonly float mValue;

        public AIAgentStateValueSetToValueCalculation(float value)
        {
            mValue = value;
        }

        public override float Calculate(float initialValue)
        {
            // The input is ignored: with a value of 7, inputs of 0 and 100 both become 7.
            return mValue;
        }

        public override string ToString()
        {
            return $"Set To {mValue} (dynamic)";
        }
    }
}
