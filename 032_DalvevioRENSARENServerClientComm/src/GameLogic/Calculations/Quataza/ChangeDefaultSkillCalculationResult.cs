/*
 * Applies a default-skill change by searching the target's skills tagged BattleDefaultSkill or
 * WorldMapDefaultSkill for the stored definition id and making the match the loadout's
 * CurrentDefaultSkill.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeDefaultSkillCalculationResult : ACalculationResult
    {
        private readonly int mDefaultSkillId;

        public ChangeDefaultSkillCalculationResult(Entity target, int defaultSkillId) : base(target)
        {
            mDefaultSkillId = defaultSkillId;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            SkillLoadoutComponent skillLoadoutComponent;

            // Targets without a skill loadout are skipped and still report Continue.
            if (Target.TryGetComponent(out skillLoadoutComponent))
            {
                // FirstOrDefault takes the first match if several skills share the id. An id that
                // is absent, or whose skill has neither tag, yields null, and the current default
                // is kept.
                SkillDefinition newDefaultSkill = skillLoadoutComponent
                    .GetAllSkillsWithTag("BattleDefaultSkill", "WorldMapDefaultSkill")
                    .FirstOrDefault(s => s.Id == mDefaultSkillId);
                if (newDefaultSkill != null)
                {
                    skillLoadoutComponent.CurrentDefaultSkill = newDefaultSkill;
                }
            }

            return ControlFlowResult.Continue;
        }
    }
}
