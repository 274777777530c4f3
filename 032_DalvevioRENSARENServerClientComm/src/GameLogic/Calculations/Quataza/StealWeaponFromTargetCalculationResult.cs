/*
 * Moves the target's currently selected item into the source's inventory and equips it in the
 * source's hand.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class StealWeaponFromTargetCalculationResult : ACalculationResult {
        private readonly Entity mSourceEntity;

        public StealWeaponFromTargetCalculationResult(Entity targetEntity, Entity sourceEntity) : base(targetEntity) {
            mSourceEntity = sourceEntity;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            var targetWeaponComponent = Target.GetComponent<CurrentSelectedItemComponent>();
            var sourceWeaponComponent = mSourceEntity.GetComponent<CurrentSelectedItemComponent>();

            // Either entity lacking a CurrentSelectedItemComponent skips the transfer. Control
            // flow continues either way.
            if (targetWeaponComponent == null || sourceWeaponComponent == null) {
                return ControlFlowResult.Continue;
            }

            var targetWeapon = targetWeaponComponent.Entity;
            var sourceWeapon = sourceWeaponComponent.Entity;

            // Proceeds only when the target holds something and the source holds nothing, so an
            // item held by the source is never replaced.
            if (targetWeapon == null || sourceWeapon != null) {
                return ControlFlowResult.Continue;
            }

            // Equipping happens only if the inventory move reports success. Otherwise nothing
            // changes.
            if (gameworldInstance.MetaSystemsContext.InventorySystem.MoveItemFromEntityToEntity(targetWeapon, Target, mSourceEntity)) {
                gameworldInstance.MetaSystemsContext.EquipmentSystem.EquipItemInHand(mSourceEntity, targetWeapon);
            }

            return ControlFlowResult.Continue;
        }
    }
}
