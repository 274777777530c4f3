using Dalvevio.ArtificalIntelligence.QUATAZA.Logic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// A condition on a whole agent state; true means the state meets it. Subclasses decide how the
    /// child conditions combine.
    /// </summary>
    public abstract class AnAIAgentStateCondition : ACondition<AIAgentState, bool>
    {
        protected AnAIAgentStateCondition()
            : base()
        { }

        protected AnAIAgentStateCondition(AnAIAgentStateCondition condition)
            : base(condition)
        { }

        protected AnAIAgentStateCondition(params AnAIAgentStateCondition[] conditions)
            : base(conditions)
        { }
    }
}
