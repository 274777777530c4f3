namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Lets a condition on one state value stand in a list of whole-state conditions. The state
    /// meets it when its value for the condition's definition has a distance of zero or less; a
    /// state without that value does not meet it.
    /// </summary>
    public class AIAgentStateValueToAgentStateCondition : AnAIAgentStateCondition
    {
        private readonly AnAIAgentStateValueCondition mValueCondition;

        public AnAIAgentStateValueCondition ValueCondition => mValueCondition;

        public AIAgentStateValueToAgentStateCondition(AnAIAgentStateValueCondition valueCondition)
            : base()
        {
            mValueCondition = valueCondition;
        }

        public override bool Evaluate(AIAgentState context)
        {
            AIAgentStateValue stateValue = context.GetStateValue(mValueCondition.AIAgentStateValueDefinition);
            if (stateValue == null)
            {
                return false;
            }

            return mValueCondition.Evaluate(stateValue) <= 0;
        }

        public override string ToString()
        {
            return mValueCondition.ToString();
        }
    }
}
