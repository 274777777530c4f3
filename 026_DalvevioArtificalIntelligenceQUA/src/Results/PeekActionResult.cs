using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    /// <summary>
    /// Sorts a candidate action's preconditions into met and unmet, for both static and dynamic
    /// preconditions. Each entry maps a goal value to a state value.
    /// </summary>
    public class PeekActionResult
    {
        public AIAgentAction PeekAction { get; set; }
        /// <summary>
        /// The four dictionaries are get-only and start empty, so callers add entries directly and
        /// never replace the dictionaries.
        /// </summary>
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> UnmetPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> MetPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> UnmetDynamicPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> MetDynamicPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
    }
}
