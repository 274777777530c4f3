/*
 * Checks a skill id by looking up its definition in the static game data and requiring that the
 * definition's tags contain Tag.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class SkillTagVerification : IVerification<int>
    {
        [UsedImplicitly]
        public string Tag { get; set; } = string.Empty;

        [UsedImplicitly]
        public SkillTagVerification() { }

        public bool Verify(int value, VerificationContext context)
        {
            SkillDefinition skillDefinition;
            // An id missing from the skill table logs an error naming it and fails rather than
            // throwing.
            if (!context.StaticData.GameData.Skills.TryGet(value, out skillDefinition))
            {
                Logger.Default.Error($"{nameof(SkillTagVerification)}.{nameof(Verify)}(): Couldn't find skill '{GameLogicIDs.GetShortPropertyName(value)}'");
                return false;
            }
            // Passes only if Tag is among the skill's tags; when a skill has several tags,
            // matching any one of them is enough.
            return skillDefinition.Tags.Contains(Tag);
        }
    }
}
