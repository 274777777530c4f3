using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// The counterpart of AIAgentStateValueAlways: the distance is never zero, so the condition is
    /// never met, whatever the value is.
    /// </summary>
    public class AIAgentStateValueNever : AnAIAgentStateValueCondition
    {
        /// <summary>
        /// Bound to the debug definition, because the result never depends on any real value.
        /// </summary>
        public AIAgentStateValueNever()
            : base(AIAgentStateValueDefinitions.DebugValue)
        { }

        public override float Evaluate(AIAgentStateValue context)
        {
            return 1;
        }

        public override string ToString()
        {
            return string.Format("{0} is Never True", AIAgentStateValueDefinition.DebugName);
        }
    }
}
