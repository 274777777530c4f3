/*
 * Overwrites CurrentDurationCount on the target's status effect components whose Id matches,
 * acting on the components directly rather than through the entity system.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetStatusEffectCurrentDurationCalculationResult : ACalculationResult
    {
        private readonly int mStatusEffectId;

        private readonly int mValue;

        public SetStatusEffectCurrentDurationCalculationResult(Entity target, int statusEffectId, int value)
            : base(target)
        {
            mStatusEffectId = statusEffectId;
            mValue = value;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // ToList materializes the matches so List.ForEach can run. Every match is set: two
            // effects with Id 7 and a value of 3 both end at 3, and no match changes nothing.
            Target.GetComponents<StatusEffectComponent>()
                  .Where(a => a.Id == mStatusEffectId)
                  .ToList()
                  .ForEach(a => a.CurrentDurationCount = mValue);

            return ControlFlowResult.Continue;
        }
    }
}
