/*
 * Pairs a state value condition with a hint saying how the goal value arose. Its definition and
 * IgnoreInExecution are read from Condition, so Condition must be set before either is used.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentGoalValue
    {
        public AIAgentStateValueDefinition AIAgentStateValueDefinition
        {
            get => Condition.AIAgentStateValueDefinition;
        }

        public AnAIAgentStateValueCondition Condition { get; set; }
        public AgentGoalValueHint AgentGoalValueHint { get; set; }

        public bool IgnoreInExecution => Condition.IgnoreInExecution;

        public float GetDistance(AIAgentStateValue aiAgentStateValue)
        {
            return Condition.Evaluate(aiAgentStateValue);
        }

        /// <summary>
        /// Evaluate is treated as a distance. A state value of another definition never satisfies,
        /// and a matching one satisfies at 0 or below, so 0 and -1 pass while 0.5 fails.
        /// </summary>
        public bool IsSatisfiedBy(AIAgentStateValue aiAgentStateValue)
        {
            if (aiAgentStateValue.AIAgentStateValueDefinition != AIAgentStateValueDefinition)
            {
                return false;
            }
            return Condition.Evaluate(aiAgentStateValue) <= 0;
        }

        public override string ToString()
        {
            return $"AIAgentGoalValue ({AgentGoalValueHint}) [{Condition}]";
        }

    }
}
