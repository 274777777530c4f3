using System.Collections.Generic;
using System.Diagnostics;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.Adapter
{
    /// <summary>
    /// Base of the adapters: a subclass picks the targets and cells to try, this class runs the
    /// assessments on each of them and sums their weighted values into a field.
    /// </summary>
    public abstract class AnActivityAssessmentAdapter : IActivityAssessmentAdapter
    {
        public List<IActivityAssessment> ActivityAssessments { get; } = new List<IActivityAssessment>();

        public string DebugHint { get; private set; }

        protected AnActivityAssessmentAdapter(string debugHint)
        {
            DebugHint = debugHint;
        }

        public List<ActivityAssessmentField> GetWeightedActivityActions(AIAgentActivity activity,
            IActivityAssessmentContext activityAssessmentContext, IAIAgent aiAgent, IAISkillActionFactory actionFactory)
        {
            return GetWeightedActivityActionsInternal(activity, aiAgent, actionFactory);
        }

        protected abstract List<ActivityAssessmentField> GetWeightedActivityActionsInternal(AIAgentActivity agentActivity,
            IAIAgent aiAgent, IAISkillActionFactory actionFactory);

        /// <summary>
        /// Runs every assessment, in list order, on the activity with this target and position.
        /// A mandatory assessment rating zero or below drops the position: the list comes back
        /// empty and the assessments after it are not run. Otherwise the list holds one field,
        /// whose TotalWeight is the sum of the weighted values and whose skill action is ready to
        /// run the activity there.
        /// </summary>
        protected List<ActivityAssessmentField> AssessPosition(IAIAgent aiAgent, AIAgentActivity agentActivity,
            IAISkillActionFactory actionFactory, Entity target, IntVector2D position)
        {
            var field = new ActivityAssessmentField
            {
                AgentActivity = agentActivity,
                TargetEntity = target,
                TargetPosition = position,
                Stopwatches = new Dictionary<IActivityAssessment, Stopwatch>(),
                AssessmentCounts = new Dictionary<IActivityAssessment, int>()
            };

            foreach (IActivityAssessment assessment in ActivityAssessments)
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                var result = assessment.GetWeightedAssessment(aiAgent, agentActivity, target, position);
                stopwatch.Stop();

                field.Stopwatches[assessment] = stopwatch;
                int count;
                field.AssessmentCounts.TryGetValue(assessment, out count);
                field.AssessmentCounts[assessment] = count + 1;
                field.AssessmentValues[assessment] = result;

                if (assessment.Mandatory && result.AssessmentValue <= 0)
                {
                    return new List<ActivityAssessmentField>(0);
                }

                field.TotalWeight += result.WeightedValue;
            }

            field.SkillAction = actionFactory.CreateAISkillAction(aiAgent.Entity, agentActivity.Activity.Id,
                agentActivity.ActivityContext.ToTriggerActivityContext(aiAgent), position, target);

            return new List<ActivityAssessmentField> { field };
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}] Assessments [{2}]", GetType().Name, DebugHint, ActivityAssessments.Count);
        }
    }
}
