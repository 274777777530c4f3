using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Critter status value effects (like modify by value, modify by factor, set to value
    /// </summary>
    public struct AIAgentStateValueEffect
    {
        public AIAgentStateValueDefinition AIAgentStateValueDefinition { get; set; }

        public AnAIAgentStateValueCalculation AIAgentStateValueCalculation { private get; set; }


        /// <summary>
        /// Applies the effect to the given critter status value.
        /// Returns the new value of the critter status value.
        /// </summary>
        /// <param name="aiAgentStateValue"></param>
        /// <returns></returns>
        public float Apply(AIAgentStateValue aiAgentStateValue)
        {
            // The definitions are compared by reference through the definition's == operator, so
            // an effect applies only to a value built from the very same definition object.
            if (aiAgentStateValue.AIAgentStateValueDefinition != AIAgentStateValueDefinition)
                throw new ArgumentException(String.Format("Cannot apply [{0}] to [{1}]", this, aiAgentStateValue));

            // The calculation is never null-checked here, so an effect created with the default
            // struct constructor fails at this call.
            return AIAgentStateValueCalculation.Calculate(aiAgentStateValue.Value);
        }

        public override string ToString()
        {
            return String.Format("AgentStateValueEffect {0} {1}", AIAgentStateValueDefinition.DebugName, AIAgentStateValueCalculation);
        }
    }
}
