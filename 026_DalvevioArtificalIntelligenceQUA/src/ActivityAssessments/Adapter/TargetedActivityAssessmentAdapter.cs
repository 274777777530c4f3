/*
 * Assessment adapter that scores an activity against each entity returned by a selector delegate,
 * assessing it at that entity's agent grid position with the entity passed as the target.
 */
using System;
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    public class TargetedActivityAssessmentAdapter : AnActivityAssessmentAdapter
    {

        /// <summary>
        /// Selector such as the entity methods of ActivityAssessmentAdapterHelper; it is called
        /// once per assessment with the agent's connector source.
        /// </summary>
        private readonly Func<IAIAgentActivityAssessmentConnectorSource, List<Entity>> mTargetableEntitySetRetrievalFunction;


        public TargetedActivityAssessmentAdapter(Func<IAIAgentActivityAssessmentConnectorSource, List<Entity>> targetableEntitySetRetrievalFunction, string debugHint)
            : base(debugHint)
        {
            this.mTargetableEntitySetRetrievalFunction = targetableEntitySetRetrievalFunction;
        }

        protected override List<ActivityAssessmentField> GetWeightedActivityActionsInternal(AIAgentActivity agentActivity, IAIAgent aiAgent,
            IAISkillActionFactory actionFactory)
        {
            List<Entity> targets =
                mTargetableEntitySetRetrievalFunction.Invoke(aiAgent.AIAgentActivityAssessmentConnectorSource);

            List<ActivityAssessmentField> activityFields = new List<ActivityAssessmentField>();
            foreach (Entity target in targets)
            {
                activityFields.AddRange(this.AssessPosition(aiAgent, agentActivity, actionFactory, target, target.GetAgentGridPosition()));
            }

            // Same reversal as the cell-based adapter: the last target's fields come first, and
            // each target's own fields appear in reverse order.
            activityFields.Reverse();

            return activityFields;
        }
    }
}
