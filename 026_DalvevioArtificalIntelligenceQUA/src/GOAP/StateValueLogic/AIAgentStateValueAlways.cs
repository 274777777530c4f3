using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// We always return zero distance.
    /// <remarks>Be careful if you use effects that go negative, as you could have a huge over-fulfillment.
    /// For a example a large bonus (should only be used with positive values).</remarks>
    /// </summary>
    public class AIAgentStateValueAlways : AnAIAgentStateValueCondition
    {
        /// <summary>
        /// Bound to the debug definition, because the result never depends on any real value.
        /// </summary>
        public AIAgentStateValueAlways()
            : base(AIAgentStateValueDefinitions.DebugValue)
        { }

        public override float Evaluate(AIAgentStateValue context)
        {
            // A distance of zero means the condition counts as met whatever the value is.
            return 0;
        }

        public override string ToString()
        {
            return string.Format("{0} is Always True", AIAgentStateValueDefinition.DebugName);
        }
    }
}
