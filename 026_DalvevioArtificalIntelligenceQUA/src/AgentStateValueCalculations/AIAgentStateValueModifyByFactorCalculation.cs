/*
 * Scales a state value by a factor fixed when the calculation is constructed, with one object per
 * factor.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueModifyByFactorCalculation : AnAIAgentStateValueCalculation
    {
        private float mFactor;

        public AIAgentStateValueModifyByFactorCalculation(float factor)
        {
            mFactor = factor;
        }

        public override float Calculate(float initialValue)
        {
            // Multiplies the input by the factor, so an input of 4 with a factor of 0.5 gives 2. A
            // factor of 0 turns every input into 0.
            return initialValue * mFactor;
        }

        public override string ToString()
        {
            return $"Multiply by {mFactor}";
        }
    }
}
