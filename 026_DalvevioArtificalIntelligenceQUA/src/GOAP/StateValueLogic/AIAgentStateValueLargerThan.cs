/*
 * Condition giving the non-negative shortfall of an agent's state value below the target plus
 * Epsilon; every value at or above that threshold gives 0.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Strictly larger: the value must be at least Epsilon above the target.
    /// </summary>
    public class AIAgentStateValueLargerThan : AnAIAgentStateValueCondition
    {
        /// <summary>
        /// Set only by the constructors. With Epsilon 0 a value equal to the target already gives
        /// 0, so equality then passes as larger.
        /// </summary>
        public float Epsilon { get; private set; }

        public AIAgentStateValueLargerThan(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue, float epsilon)
            : base(aiAgentStateValueDefinition, targetValue)
        {
            Epsilon = epsilon;
        }

        public AIAgentStateValueLargerThan(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction, float epsilon)
            : base(aiAgentStateValueDefinition, targetValueFunction)
        {
            Epsilon = epsilon;
        }

        /// <summary>
        /// The result grows linearly below the threshold, so a value closer to it gives a smaller
        /// number than one further away.
        /// </summary>
        public override float Evaluate(AIAgentStateValue context)
        {
            // Target 2 with epsilon 1: value 3 gives 0, value 1 gives 2.
            return Math.Max(0, TargetValue(context.AIAgent) + Epsilon - context.Value);
        }

        public override string ToString()
        {
            return ToStringInternal("larger than");
        }
    }
}
