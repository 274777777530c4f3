/*
 * Holds one numeric value of an agent's state, tied to its value definition and owning agent;
 * ToString prints the definition's debug name and the value.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentStateValue
    {
        public AIAgentStateValueDefinition AIAgentStateValueDefinition;
        public float Value { get; set; }
        public IAIAgent AIAgent { get; set; }

        public override string ToString()
        {
            return string.Format("AgentStateValue [{0}] = {1}", AIAgentStateValueDefinition.DebugName, Value);
        }
    }
}
