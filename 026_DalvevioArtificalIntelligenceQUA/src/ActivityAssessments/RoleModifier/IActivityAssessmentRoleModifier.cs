/*
 * Modifiers change an assessment's weight through Apply. Role modifiers add the agent role they
 * belong to and a debug value for inspection.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier
{
    public interface IActivityAssessmentRoleModifier : IActivityAssessmentModifier
    {
        ActivityAssessmentRoleModifierDebugValue DebugValue { get; }
        AIAgentRole Role { get; }
    }

    public interface IActivityAssessmentModifier
    {
        float Apply(float originalWeight);
    }
}
