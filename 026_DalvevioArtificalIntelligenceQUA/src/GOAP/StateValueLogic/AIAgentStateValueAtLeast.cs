/*
 * A value condition met when a state value reaches a target. Evaluate returns the remaining
 * shortfall as a non-negative distance, which is zero once the value is at or above the target.
 * The target is either a fixed float or a function of the agent.
 */
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateValueAtLeast : AnAIAgentStateValueCondition
    {
        public AIAgentStateValueAtLeast(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue)
            : base(aiAgentStateValueDefinition, targetValue)
        { }

        public AIAgentStateValueAtLeast(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction)
            : base(aiAgentStateValueDefinition, targetValueFunction)
        { }

        public override float Evaluate(AIAgentStateValue context)
        {
            // Example: target 10 and current 7 gives 3, while current 12 gives max(0, -2) = 0.
            // TargetValue is called with the value's agent on each evaluation.
            return Math.Max(0, TargetValue(context.AIAgent) - context.Value);
        }

        public override string ToString()
        {
            return ToStringInternal("at least");
        }
    }
}
