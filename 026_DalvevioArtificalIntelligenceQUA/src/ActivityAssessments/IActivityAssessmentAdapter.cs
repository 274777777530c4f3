/*
 * Groups a list of activity assessments and produces weighted activity fields for one agent
 * activity. It uses the shared assessment context and a skill action factory, and DebugHint gives
 * a label for diagnostics.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public interface IActivityAssessmentAdapter
    {
        List<IActivityAssessment> ActivityAssessments { get; }

        string DebugHint { get; }

        List<ActivityAssessmentField>
            GetWeightedActivityActions(AIAgentAction.AIAgentActivity activity,
                IActivityAssessmentContext activityAssessmentContext,
                IAIAgent aiAgent, IAISkillActionFactory actionFactory);
    }
}
