/*
 * Destroys the target through the entity service while logic-state changes are applied.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyLootboxCalculationResult : ACalculationResult {
        public DestroyLootboxCalculationResult(Entity target) : base(target) {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance) {
            // Destruction comes before the base call, so the base result is built after the entity
            // is gone.
            gameworldInstance.EntityService.DestroyEntity(Target);
            return base.ApplyLogicStateChanges(entitySystem, gameworldInstance);
        }
    }
}
