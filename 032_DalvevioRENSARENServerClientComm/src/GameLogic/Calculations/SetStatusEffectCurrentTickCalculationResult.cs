/*
 * Overwrites CurrentTickCount on the target's status effect components whose Id matches, acting on
 * the components directly rather than through the entity system.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetStatusEffectCurrentTickCalculationResult : ACalculationResult
    {
        private readonly int mValue;

        private readonly int mStatusEffectId;

        public SetStatusEffectCurrentTickCalculationResult(Entity target, int statusEffectId, int value)
            : base(target)
        {
            mValue = value;
            mStatusEffectId = statusEffectId;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // All matches are updated after ToList materializes them. With a value of 0 and two
            // effects of the right Id, both tick counts become 0; with no match, nothing changes.
            Target.GetComponents<StatusEffectComponent>()
                  .Where(a => a.Id == mStatusEffectId)
                  .ToList()
                  .ForEach(a => a.CurrentTickCount = mValue);

            return ControlFlowResult.Continue;
        }
    }
}
