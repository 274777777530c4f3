using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Base of the assessments that rate a position against the positions a target provider
    /// hands out (enemies, allies, points of interest...); the provider is set by the builder.
    /// </summary>
    public abstract class ATargetPositionActivityAssessment : AnActivityAssessment
    {
        public AnActivityAssessmentTargetPositionProvider ActivityAssessmentTargetPositionProvider { get; set; }
    }
}
