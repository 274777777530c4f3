/*
 * Condition that measures how far an agent's state value lies from a target, given either as a
 * fixed number or as a function of the agent, as an absolute difference that is 0 exactly when the
 * two are equal.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateValueEqualTo : AnAIAgentStateValueCondition
    {
        public AIAgentStateValueEqualTo(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue)
            : base(aiAgentStateValueDefinition, targetValue)
        { }

        /// <summary>
        /// Use this form when the target depends on the agent; TargetValue receives the agent of
        /// the evaluated state value.
        /// </summary>
        public AIAgentStateValueEqualTo(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction)
            : base(aiAgentStateValueDefinition, targetValueFunction)
        { }

        public override float Evaluate(AIAgentStateValue context)
        {
            // Distance either way. Target 5 and value 3 or 7 both give 2.
            return Math.Abs(TargetValue(context.AIAgent) - context.Value);
        }

        public override string ToString()
        {
            return ToStringInternal("equal to");
        }
    }
}
