/*
 * A leaf condition that ignores the agent state and returns the fixed boolean given to its
 * constructor, giving a constant true or false inside AND and OR trees.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateStaticCondition : AnAIAgentStateCondition
    {
        private bool mValue;

        public AIAgentStateStaticCondition(bool value) : base()
        {
            mValue = value;
        }

        public override bool Evaluate(AIAgentState context)
        {
            return mValue;
        }

        public override string ToString()
        {
            return string.Format("Always {0}", mValue);
        }
    }
}
