using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.CommandTypeModifiers;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Base of all assessments: a subclass rates one activity against a target and a position,
    /// this class weighs the rating. The weight starts at Weight and is changed by every role
    /// modifier for the agent's current role and every command type modifier for its squad's
    /// current command, in the order they were added.
    /// </summary>
    public abstract class AnActivityAssessment : IActivityAssessment
    {
        public float Weight { get; set; } = 1f;
        public bool Mandatory { get; set; }
        public virtual string DebugName => GetType().Name;

        public List<IActivityAssessmentRoleModifier> RoleModifiers { get; } = new List<IActivityAssessmentRoleModifier>();
        public List<IActivityAssessmentCommandTypeModifier> CommandTypeModifiers { get; } = new List<IActivityAssessmentCommandTypeModifier>();

        /// <summary>
        /// The rating itself, before weighting. Mandatory assessments count as failed at zero or
        /// below.
        /// </summary>
        protected abstract float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity,
            Entity target, IntVector2D position);

        public SingleAssessmentResult GetWeightedAssessment(IAIAgent aiAgent, AIAgentActivity agentActivity, Entity target,
            IntVector2D position)
        {
            var modifiers = new List<IActivityAssessmentModifier>();
            float weight = Weight;

            foreach (IActivityAssessmentRoleModifier roleModifier in RoleModifiers)
            {
                if (aiAgent.CurrentRole != null && aiAgent.CurrentRole.Equals(roleModifier.Role))
                {
                    weight = roleModifier.Apply(weight);
                    modifiers.Add(roleModifier);
                }
            }

            var currentCommand = aiAgent.AISquad != null ? aiAgent.AISquad.CurrentCommand : null;
            if (currentCommand != null)
            {
                foreach (IActivityAssessmentCommandTypeModifier commandTypeModifier in CommandTypeModifiers)
                {
                    if (commandTypeModifier.CommandType == currentCommand.CommandType)
                    {
                        weight = commandTypeModifier.Apply(weight);
                        modifiers.Add(commandTypeModifier);
                    }
                }
            }

            float assessmentValue = GetAssessment(aiAgent.ActivityAssessmentContext, agentActivity, target, position);

            return new SingleAssessmentResult
            {
                Modifiers = modifiers,
                OriginalWeight = Weight,
                ModifiedWeight = weight,
                Assessed = true,
                AssessmentValue = assessmentValue,
                WeightedValue = assessmentValue * weight
            };
        }

        public void AddActivityAssessmentModifier(IActivityAssessmentRoleModifier anActivityAssessmentRoleModifier)
        {
            RoleModifiers.Add(anActivityAssessmentRoleModifier);
        }

        public void AddActivityAssessmentModifier(IActivityAssessmentCommandTypeModifier commandTypeModifier)
        {
            CommandTypeModifiers.Add(commandTypeModifier);
        }

        public override string ToString()
        {
            return string.Format("{0} Weight [{1}]{2}", DebugName, Weight, Mandatory ? " Mandatory" : "");
        }
    }
}
