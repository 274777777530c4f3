/*
 * Holds what carrying out a plan step produced: the skill action to run, the assessed action with
 * its assessment, and the fallback result.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIPlanImplementationResult
    {
        /// <summary>
        /// Defaults to SkillNullAction, whose Execute does nothing but whose dry-run methods throw
        /// NotImplementedException.
        /// </summary>
        public IAISkillAction SkillAction { get; set; } = new SkillNullAction();
        public AIActivityAssessmentResult ActivityAssessmentResult { get; set; }
        public IAIAgentAction AssessedAction { get; set; }
        public AIFallbackResult AIFallbackResult { get; set; } = new AIFallbackResult();
    }
}
