/*
 * Defines one weighted assessment of an activity. GetWeightedAssessment scores an agent performing
 * an activity against a target entity and a position. Weight and Mandatory are settable, and the
 * role and command-type modifier lists hold the modifiers that can adjust the weight.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public interface IActivityAssessment
    {
        float Weight { get; set; }
        bool Mandatory { get; set; }
        string DebugName { get; }
        List<IActivityAssessmentRoleModifier> RoleModifiers { get; }
        List<CommandTypeModifiers.IActivityAssessmentCommandTypeModifier> CommandTypeModifiers { get; }

        SingleAssessmentResult GetWeightedAssessment(IAIAgent aiAgent,
            AIAgentAction.AIAgentActivity agentActivity,
            Entity target, IntVector2D position);

        void AddActivityAssessmentModifier(IActivityAssessmentRoleModifier anActivityAssessmentRoleModifier);
    }
}
