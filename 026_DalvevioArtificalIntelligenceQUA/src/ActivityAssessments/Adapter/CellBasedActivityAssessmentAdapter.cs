/*
 * Assessment adapter that scores an activity at each grid cell chosen by a selector delegate, with
 * no target entity.
 */
using System;
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    public class CellBasedActivityAssessmentAdapter : AnActivityAssessmentAdapter
    {
        /// <summary>
        /// Selector supplied through the constructor, such as one of the
        /// ActivityAssessmentAdapterHelper position factories; it is invoked once per assessment
        /// call.
        /// </summary>
        private Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> mCellSetRetrievalFunction;


        public CellBasedActivityAssessmentAdapter(
            Func<IAIAgentActivityAssessmentConnectorSource, List<IntVector2D>> cellSetRetrievalFunction, string debugHint)
            : base(debugHint)
        {
            mCellSetRetrievalFunction = cellSetRetrievalFunction;
        }

        protected override List<ActivityAssessmentField> GetWeightedActivityActionsInternal(AIAgentActivity agentActivity, IAIAgent aiAgent,
            IAISkillActionFactory actionFactory)
        {
            List<IntVector2D> positions =
                mCellSetRetrievalFunction.Invoke(aiAgent.AIAgentActivityAssessmentConnectorSource);

            List<ActivityAssessmentField> activityFields = new List<ActivityAssessmentField>();
            foreach (IntVector2D position in positions)
            {
                activityFields.AddRange(this.AssessPosition(aiAgent, agentActivity, actionFactory, null, position));
            }

            // Reversing the concatenated list puts the last cell's fields first and also flips the
            // order within each cell: cells A and B yielding [a1, a2] and [b1] give [b1, a2, a1].
            activityFields.Reverse();

            return activityFields;
        }
    }
}
