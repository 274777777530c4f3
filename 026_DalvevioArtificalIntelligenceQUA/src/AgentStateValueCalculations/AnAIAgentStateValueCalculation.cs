/*
 * Defines the one operation every calculation provides: turn a state value's current number into a
 * new one.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations
{
    public abstract class AnAIAgentStateValueCalculation
    {
        public abstract float Calculate(float initialValue);
    }
}
