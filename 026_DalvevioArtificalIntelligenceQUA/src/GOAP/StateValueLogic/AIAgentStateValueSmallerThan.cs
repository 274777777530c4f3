/*
 * Condition giving the non-negative excess of an agent's state value above the target minus
 * Epsilon; every value at or below that threshold gives 0.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Strictly smaller: the value must stay at least Epsilon below the target.
    /// </summary>
    public class AIAgentStateValueSmallerThan : AnAIAgentStateValueCondition
    {
        /// <summary>
        /// Set only by the constructors. With Epsilon 0 a value equal to the target already gives
        /// 0, so equality then passes as smaller.
        /// </summary>
        public float Epsilon { get; private set; }

        public AIAgentStateValueSmallerThan(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue, float epsilon)
            : base(aiAgentStateValueDefinition, targetValue)
        {
            Epsilon = epsilon;
        }

        public AIAgentStateValueSmallerThan(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction, float epsilon)
            : base(aiAgentStateValueDefinition, targetValueFunction)
        {
            Epsilon = epsilon;
        }

        /// <summary>
        /// The result grows linearly above the threshold, in the same way as the larger-than
        /// condition grows below it.
        /// </summary>
        public override float Evaluate(AIAgentStateValue context)
        {
            // Target 5 with epsilon 1: value 4 gives 0, value 6 gives 2.
            return Math.Max(0, context.Value - (TargetValue(context.AIAgent) - Epsilon));
        }

        public override string ToString()
        {
            return ToStringInternal("smaller than");
        }
    }
}
