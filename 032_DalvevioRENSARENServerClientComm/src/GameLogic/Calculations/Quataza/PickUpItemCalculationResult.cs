/*
 * Moves an item into the target's inventory and despawns its world object only when that addition
 * succeeds.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class PickUpItemCalculationResult : ACalculationResult {
        private readonly Entity mItem;

        public PickUpItemCalculationResult(Entity target, Entity item) : base(target) {
            mItem = item;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance) {
            // Both outcomes return Continue, so a refused pickup leaves the item in the world
            // without stopping the flow.
            if (gameworldInstance.MetaSystemsContext.InventorySystem.TryAdd(mItem, Target, true, true)) {
                // destroy the worldobject instance
                gameworldInstance.EntityService.DespawnWorldObject(mItem);
            }
            return ControlFlowResult.Continue;
        }
    }
}
