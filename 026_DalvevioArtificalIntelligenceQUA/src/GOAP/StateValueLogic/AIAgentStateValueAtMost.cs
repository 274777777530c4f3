/*
 * A value condition met when a state value stays at or below a target. Evaluate returns the excess
 * over the target as a non-negative distance, which is zero once met. The target is either a fixed
 * float or a function of the agent.
 */
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateValueAtMost : AnAIAgentStateValueCondition
    {
        public AIAgentStateValueAtMost(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue)
            : base(aiAgentStateValueDefinition, targetValue)
        { }

        public AIAgentStateValueAtMost(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction)
            : base(aiAgentStateValueDefinition, targetValueFunction)
        { }

        public override float Evaluate(AIAgentStateValue context)
        {
            // Example: target 5 and current 8 gives 3, while current 4 gives max(0, -1) = 0.
            return Math.Max(0, context.Value - TargetValue(context.AIAgent));
        }

        public override string ToString()
        {
            return ToStringInternal("at most");
        }
    }
}
