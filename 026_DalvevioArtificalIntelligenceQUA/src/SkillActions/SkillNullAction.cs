/*
 * Provides a placeholder skill action. Execute does nothing, while both dry-run methods throw
 * NotImplementedException, so it can fill a slot but must not be dry-run.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    public class SkillNullAction : IAISkillAction
    {
        public void Execute()
        {
            // No skill action
        }

        public bool DryRunSucceeds()
        {
            // Throws rather than returning false, so dry-running the default skill action of an
            // AIPlanImplementationResult fails with an exception.
            throw new NotImplementedException(nameof(SkillNullAction) + "." +nameof(DryRunSucceeds) + "(): SkillNullAction is not intended to be used as anything but a placeholder.");
        }

        public ActivityEvaluationResult DryRun()
        {
            throw new NotImplementedException(nameof(SkillNullAction) + "." +nameof(DryRun) + "(): SkillNullAction is not intended to be used as anything but a placeholder.");
        }
    }
}
