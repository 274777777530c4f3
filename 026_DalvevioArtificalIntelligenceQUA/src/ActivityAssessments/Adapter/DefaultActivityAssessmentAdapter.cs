/*
 * Fallback assessment adapter that offers no candidates: it passes the debug hint "ABSTRACT" to
 * the base and returns an empty field list on every call, so it contributes no weighted actions.
 */
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    public class DefaultActivityAssessmentAdapter : AnActivityAssessmentAdapter
    {
        protected override List<ActivityAssessmentField> GetWeightedActivityActionsInternal(AIAgentActivity agentActivity,
            IAIAgent aiAgent, IAISkillActionFactory actionFactory)
        {
            return new List<ActivityAssessmentField>(0);
        }


        public DefaultActivityAssessmentAdapter()
            : base("ABSTRACT")
        {
        }
    }
}
