/*
 * Checks whether the executing entity, acting as a modification, can be placed into an item on the
 * target. The item is looked up through the inventory system using the slot ID and slot index
 * stored in the trigger activity context. The condition then searches that item's own slots for an
 * EquipmentSlot that has an ID listed in the modification's ItemEquippedComponent and into which
 * the inventory system says the modification fits.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if target item may be edited by the executing entity
    /// </summary>
    public class TargetItemCanBeModifiedByExecutingEntityCondition : AnEntityCondition {
        public override bool IsFulfilledBy(EntityCalculationParameters param) {
            Entity modification = param.ExecutingEntity;
            Entity modifiedEntity = param.Target;

            // Both numbers come from the shared trigger context, which this condition only reads
            // and never sets.
            int slotIndex = param.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotIndex);
            int slotId = param.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotId);

            Entity modifiedItem = param.GameworldInstance.MetaSystemsContext.InventorySystem.GetItem(modifiedEntity, slotId, slotIndex);

            // Fails when there is no item at that slot position, or when the modification is that
            // item itself.
            if (modifiedItem == null || modification == modifiedItem) {
                return false;
            }

            var inventorySystem = param.GameworldInstance.MetaSystemsContext.InventorySystem;

            SlotsComponent slotsComponent;
            ItemEquippedComponent modificationSlotSpecification;
            if (modifiedItem.TryGetComponent(out slotsComponent) && modification.TryGetComponent(out modificationSlotSpecification)) {
                var modificationSlots = modificationSlotSpecification.ExecuteInTheseSlots;
                return slotsComponent.Slots.Where(p => p.Value is EquipmentSlot && modificationSlots.Contains(p.Value.Id) && inventorySystem.DoesItemFitInInventory(p.Value, modification)).Any();
            }

            return false;
        }
    }
}
