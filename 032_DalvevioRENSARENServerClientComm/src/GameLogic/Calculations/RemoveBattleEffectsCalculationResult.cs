/*
 * Removes status effect components flagged RemoveAfterBattle from the target, then lets control
 * flow continue.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class RemoveBattleEffectsCalculationResult : ACalculationResult
    {
        public RemoveBattleEffectsCalculationResult(Entity target)
            : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The candidates come from the entity system's GetAllComponents query, filtered on
            // RemoveAfterBattle. Each is passed to RemoveComponent for Target, with the third
            // argument set to true.
            foreach (var c in entitySystem.GetAllComponents<IStatusEffectComponent>().Where(c => c.RemoveAfterBattle))
            {
                entitySystem.RemoveComponent(Target, c, true);
            }

            return ControlFlowResult.Continue;
        }
    }
}
