/*
 * Persisted skill configuration selection whose constructor turns on all four reset triggers. Any
 * execution, entity change or skill change restores the default entry.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class SkillConfigurationSelectionDefault : SkillConfigurationSelectionPersisted
    {
        [UsedImplicitly]
        public SkillConfigurationSelectionDefault()
        {
            ResetAfterSkillExecution = true;
            ResetOnActiveEntityChanged = true;
            ResetOnExecutingEntityChanged = true;
            ResetOnSkillChanged = true;
        }
    }
}
