/*
 * Removes each StatusEffectComponent from the target directly through the EntitySystem passed in,
 * as one state change, then lets control flow continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RemoveAllStatusEffectsCalculationResult : ACalculationResult
    {
        public RemoveAllStatusEffectsCalculationResult(Entity target) : base(target) { }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The components are copied into a list before removal, so the loop does not walk a
            // sequence that RemoveComponent may modify.
            foreach (var c in Target.GetComponents<StatusEffectComponent>().ToList())
            {
                entitySystem.RemoveComponent(Target, c, true);
            }
            return ControlFlowResult.Continue;
        }
    }
}
