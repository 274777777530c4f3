/*
 * Extends the weight modifier contract with the squad command type that the modifier is tied to.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.CommandTypeModifiers
{
    public interface IActivityAssessmentCommandTypeModifier : IActivityAssessmentModifier
    {
        AISquadCommandType CommandType { get; }
    }
}
