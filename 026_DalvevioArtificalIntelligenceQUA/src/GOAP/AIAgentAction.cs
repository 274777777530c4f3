using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    /// <summary>
    /// One step of a plan: an action definition applied to its own copy of the goal it was made
    /// for. The planner utilities change that copy (effects, sub-goals), never the parent goal.
    /// </summary>
    public class AIAgentAction : IAIAgentAction, IActionPlannerAction
    {
        public int Index { get; set; }
        public AIAgentActionDefinition Definition { get; private set; }
        public AIAgentGoal Goal { get; private set; }

        /// <summary>
        /// The state after this action is the goal copy itself.
        /// </summary>
        public AIAgentState State => Goal;

        IActionPlannerState IActionPlannerAction.State => Goal;

        public string Name => Definition.Name;

        /// <summary>
        /// The goal is copied (values, state values and priority), so this action can change it
        /// freely.
        /// </summary>
        public AIAgentAction(AIAgentActionDefinition definition, AIAgentGoal parentGoal)
        {
            Definition = definition;
            Goal = new AIAgentGoal(parentGoal)
            {
                Priority = parentGoal.Priority
            };
        }

        public int GetCost()
        {
            return Definition.StaticCost;
        }

        public IAIAgentAction Copy()
        {
            return new AIAgentAction(Definition, Goal)
            {
                Index = Index
            };
        }

        /// <summary>
        /// A skill fits this action when it carries every tag the definition requires (mapped to
        /// true) and none it forbids (mapped to false).
        /// </summary>
        public List<AIAgentActivity> GetActivities(List<SkillDefinition> skillDefinitions)
        {
            var activities = new List<AIAgentActivity>();
            if (skillDefinitions == null)
            {
                return activities;
            }

            foreach (SkillDefinition skillDefinition in skillDefinitions)
            {
                if (skillDefinition == null || skillDefinition.Activity == null)
                {
                    continue;
                }

                var skillTags = skillDefinition.Activity.AgentActionTags ?? new Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.AgentActionTag[0];
                bool fits = Definition.AgentActionTags.All(tag => skillTags.Contains(tag.Key) == tag.Value);
                if (fits)
                {
                    activities.Add(new AIAgentActivity(this, skillDefinition, Definition.ActivityContext));
                }
            }

            return activities;
        }

        /// <summary>
        /// Lets the definition's assessment adapter score every field of every fitting activity.
        /// The fields are tried from the highest total weight down; the first whose skill passes a
        /// dry run is chosen. Without one, the result is unsuccessful and says why.
        /// </summary>
        public AIActivityAssessmentResult GetWeightedActivity(IActivityAssessmentContext activityAssessmentContext,
            IAIAgent aiAgent, IAISkillActionFactory actionFactory)
        {
            var result = new AIActivityAssessmentResult
            {
                AgentAction = this,
                Assessments = Definition.AssessmentAdapter.ActivityAssessments.ToList()
            };

            List<AIAgentActivity> activities = GetActivities(aiAgent.GetAllAvailableSkills());
            if (activities.Count == 0)
            {
                result.ErrorString = string.Format("{0}: no available skill fits the action tags", Name);
                return result;
            }

            var allFields = new List<ActivityAssessmentField>();
            foreach (AIAgentActivity activity in activities)
            {
                List<ActivityAssessmentField> fields = Definition.AssessmentAdapter.GetWeightedActivityActions(activity,
                    activityAssessmentContext, aiAgent, actionFactory);
                result.AssessedFields[activity] = fields;
                allFields.AddRange(fields);
            }

            // OrderByDescending is stable, so of two fields with the same weight the one assessed
            // first is tried first.
            foreach (ActivityAssessmentField field in allFields.OrderByDescending(a => a.TotalWeight))
            {
                if (field.SkillAction == null)
                {
                    continue;
                }

                field.DryRunResult = field.SkillAction.DryRun();
                if (field.DryRunSuccessful)
                {
                    field.Chosen = true;
                    result.ChosenField = field;
                    return result;
                }
            }

            result.ErrorString = string.Format("{0}: none of the {1} assessed fields passed the dry run", Name, allFields.Count);
            return result;
        }

        public override string ToString()
        {
            return string.Format("AIAgentAction [{0}] #{1} Cost [{2}]", Name, Index, GetCost());
        }

        /// <summary>
        /// A skill the agent can use for this action, with the context its activity is run with.
        /// </summary>
        public class AIAgentActivity
        {
            public AIAgentAction AgentAction { get; private set; }
            public SkillDefinition SkillDefinition { get; private set; }
            public Activity Activity => SkillDefinition.Activity;
            public AIDynamicTriggerActivityContext ActivityContext { get; private set; }

            public AIAgentActivity(AIAgentAction agentAction, SkillDefinition skillDefinition,
                AIDynamicTriggerActivityContext activityContext)
            {
                AgentAction = agentAction;
                SkillDefinition = skillDefinition;
                ActivityContext = activityContext;
            }

            public override string ToString()
            {
                return string.Format("AIAgentActivity [{0}] Skill [{1}]", AgentAction.Name, SkillDefinition.Id);
            }
        }
    }
}
