/*
 * A value condition that ignores the state value and always returns 1 from Evaluate.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Logic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AgentStateValueStaticOneCondition : ACondition<AIAgentStateValue, float>
    {
        public override float Evaluate(AIAgentStateValue context)
        {
            return 1;
        }
    }
}
