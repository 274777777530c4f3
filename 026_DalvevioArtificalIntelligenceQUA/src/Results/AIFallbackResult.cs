/*
 * Records one fallback attempt: whether it happened, the action definition tried, and its activity
 * assessment. The dynamic preconditions are split into met and unmet, each keyed by goal value
 * with an associated state value.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIFallbackResult
    {
        public bool FallbackAttempted { get; set; }
        public AIAgentActionDefinition ActionDefinition { get; set; }
        public AIActivityAssessmentResult ActivityAssessmentResult { get; set; }
        /// <summary>
        /// Both dictionaries are read-only properties created empty, so they are filled in place
        /// and are never null.
        /// </summary>
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> UnmetDynamicPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
        public Dictionary<AIAgentGoalValue, AIAgentStateValue> MetDynamicPreConditions { get; } = new Dictionary<AIAgentGoalValue, AIAgentStateValue>();
    }
}
