/*
 * Records the outcome of assessing an action: the fields assessed for each activity, the
 * assessments used, and the field finally chosen. Success depends only on whether a field was
 * chosen.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIActivityAssessmentResult
    {
        /// <summary>
        /// True exactly when ChosenField is non-null. ErrorString is not consulted, so a set error
        /// string alone does not make the result unsuccessful.
        /// </summary>
        public bool Successful => ChosenField != null;
        public ActivityAssessmentField ChosenField { get; set; }
        public IAIAgentAction AgentAction { get; set; }
        /// <summary>
        /// Defaults to a placeholder marker rather than null or an empty string.
        /// </summary>
        public string ErrorString { get; set; } = "[NONE]";
        public Dictionary<AIAgentAction.AIAgentActivity, List<ActivityAssessmentField>> AssessedFields { get; set; } =
            new Dictionary<AIAgentAction.AIAgentActivity, List<ActivityAssessmentField>>(0);

        public List<IActivityAssessment> Assessments { get; set; } = new List<IActivityAssessment>(0);
    }
}
