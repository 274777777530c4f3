/*
 * Decides whether the source can take the entity being targeted as an item. The target needs a
 * template reference and item info, and its size is looked up by template through the inventory
 * system. The source's slots are then tried in the priority order the inventory system returns,
 * until one of them has enough free places.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if an entity has enough inventory space to fit the target item
    /// </summary>
    public class SourceHasEnoughInventorySpaceForTargetEntityCondition : ASourceCondition {
        public SourceHasEnoughInventorySpaceForTargetEntityCondition() {
        }

        public override bool IsFulfilledBy(ActivityParameters context) {
            // A null target, or a target missing either component, falls through to false.
            if (context.EntityForTargetSelection != null) {
                TemplateReferenceComponent itemTemplate;
                if (context.EntityForTargetSelection.TryGetComponent(out itemTemplate) &&
                    context.EntityForTargetSelection.HasComponent<ItemInfoComponent>()) {
                    var inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;
                    int sizeOftargetEntity = inventorySystem.GetItemSize(itemTemplate.Reference);
                    // This read is unchecked, so the source is assumed to have a SlotsComponent at
                    // this point.
                    SlotsComponent slotsComponent = context.Source.GetComponent<SlotsComponent>();

                    var slotsOrderedByPriority = inventorySystem.GetSlotsOrderedByPriority(context.EntityForTargetSelection, slotsComponent);
                    foreach (var slotIdAndPriority in slotsOrderedByPriority) {
                        // Each slot is judged on its own: an item of size 3 fits only where a
                        // single slot has at least 3 free places, and two slots with 2 free places
                        // each do not add up.
                        if (inventorySystem.GetNumberOfFreeSlots(slotsComponent.Slots[slotIdAndPriority.Key]) >= sizeOftargetEntity) {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
