/*
 * Shifts a state value by a fixed amount given at construction, with one object per amount.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public class AIAgentStateValueModifyByValueCalculation : AnAIAgentStateValueCalculation
    {
        private readonly float mValue;

        public AIAgentStateValueModifyByValueCalculation(float value)
        {
            mValue = value;
        }

        public override float Calculate(float initialValue)
        {
            // Adds the stored amount, so an input of 2 with a value of -3 gives -1. A negative
            // value lowers the input.
            return initialValue + mValue;
        }

        public override string ToString()
        {
            return $"Modify By {mValue}";
        }
    }
}
