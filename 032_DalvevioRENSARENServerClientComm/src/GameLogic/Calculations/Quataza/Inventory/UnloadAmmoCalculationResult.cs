/*
 * Empties a weapon's stored ammo into a new ammo stack and moves that stack into a slot on the
 * target entity. The ammo count is read from the weapon's status values, and a stack entity of
 * that amount is created from the weapon's caliber template. MoveItemStack places the stack, and
 * the weapon's count drops by what actually moved. Empty stacks are then cleared on source and
 * target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class UnloadAmmoCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Keys the stack amount on the created ammo entity.
        /// </summary>
        private const int StackAmountStatusId = 262145;

        /// <summary>
        /// Keys the stored ammo count on the weapon, separate from the stack amount above.
        /// </summary>
        private const int AmmoCountStatusId = 262244;

        private readonly Entity mSource;

        private Slot mTargetSlot;

        private readonly int mTargetSlotId;

        private readonly int mTargetSlotIndex;

        private readonly Entity mWeaponItem;

        /// <summary>
        /// Set from the gameworld instance on each ApplyLogicStateChanges call.
        /// </summary>
        private IInventorySystem mInventorySystem;

        public UnloadAmmoCalculationResult(Entity target, int targetSlotIndex, int targetSlotId, Entity source,
            Entity weaponItem) : base(target)
        {
            mTargetSlotIndex = targetSlotIndex;
            mTargetSlotId = targetSlotId;
            mSource = source;
            mWeaponItem = weaponItem;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            IStatusValueSystem statusValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
            mInventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;

            // Without a slots component, mTargetSlot stays null and is passed on as it is. An
            // unknown slot id returns Continue before any entity is created.
            if (Target.TryGetComponent(out SlotsComponent slotsComponent))
            {
                if (!slotsComponent.Slots.TryGetValue(mTargetSlotId, out mTargetSlot))
                {
                    return LogicStateResult.Continue;
                }
            }

            StatusValue storedAmount = null;
            // Nothing happens without a status value container, without the ammo entry, or with a
            // count of zero or less.
            if (mWeaponItem.TryGetComponent(out StatusValueContainer storedAmmoContainer) &&
                storedAmmoContainer.TryGet(AmmoCountStatusId, out storedAmount) && storedAmount.Value > 0)
            {
                // The cast to int truncates any fractional part of the stored value.
                int requestAmount = (int) storedAmount.Value;
                Entity splittedItem = CreateAmmoEntity(mWeaponItem, requestAmount,
                    gameworldInstance.EntityFactory, statusValueSystem, gameworldInstance.EntityService);
                if (splittedItem == null)
                {
                    return LogicStateResult.Continue;
                }

                float movedAmount;
                if (mInventorySystem.MoveItemStack(splittedItem, requestAmount, mSource, Target, mTargetSlot,
                    mTargetSlotIndex, out movedAmount))
                {
                    // The weapon's count drops by movedAmount: 12 stored with 12 moved leaves 0.
                    // When only part moves, the created entity stays and the weapon keeps the
                    // rest.
                    statusValueSystem.ApplyDelta(mWeaponItem, AmmoCountStatusId, -movedAmount);
                }
                else
                {
                    // On a failed move the spawned ammo entity is destroyed and the weapon's count
                    // is unchanged.
                    gameworldInstance.EntityService.DestroyEntity(splittedItem);
                }

                // This cleanup runs only inside the ammo branch, after any move attempt.
                mInventorySystem.RemoveEmptyItemStacks(mSource);
                mInventorySystem.RemoveEmptyItemStacks(Target);
            }
            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue("");
            // Only the weapon item's display is refreshed.
            visualizationQueue.Then(visualizationItemFactory.CreateInventoryItemUpdateVisualizationItem(mWeaponItem));
            return visualizationQueue;
        }

        private Entity CreateAmmoEntity(Entity weapon, int amount, IEntityFactory factory,
            IStatusValueSystem statusValueSystem, IEntityService entityService)
        {
            WeaponDefinitionComponent weaponDefinitionComponent;
            if (weapon.TryGetComponent(out weaponDefinitionComponent))
            {
                // The caliber value is used directly as the template id for the ammo item.
                var weaponCaliberTemplateId = weaponDefinitionComponent.Caliber;
                var splittedEntity = factory.CreateEntityFromTemplateId(weaponCaliberTemplateId);

                entityService.SpawnInventoryItem(splittedEntity);

                // The difference with the template's default stack amount is applied: a request of
                // 12 with a default of 1 applies +11, ending at 12.
                var setAmount = amount - splittedEntity.GetStatusValueOrDefault(StackAmountStatusId, 0);
                statusValueSystem.ApplyDelta(splittedEntity,StackAmountStatusId, setAmount);

                return splittedEntity;
            }
            // Null when the weapon has no weapon definition; the caller then returns Continue
            // without changes.
            return null;
        }
    }
}
