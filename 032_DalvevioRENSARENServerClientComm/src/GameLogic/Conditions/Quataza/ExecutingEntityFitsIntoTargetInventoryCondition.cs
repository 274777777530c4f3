/*
 * Entity condition that asks the inventory system whether the executing entity, treated as an
 * item, fits into a single slot of the target's SlotsComponent. Slots are visited in the inventory
 * system's priority order, and the first slot with enough free space decides the result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class ExecutingEntityFitsIntoTargetInventoryCondition : AnEntityCondition
    {
        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public ExecutingEntityFitsIntoTargetInventoryCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.ExecutingEntity != null)
            {
                IInventorySystem inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;
                // The item size is compared with the free space of each slot separately; space is
                // not summed across slots.
                int size = inventorySystem.GetItemSize(context.ExecutingEntity);

                SlotsComponent slotsComponent;
                if (context.Target.TryGetComponent(out slotsComponent))
                {
                    foreach (var pair in inventorySystem.GetSlotsOrderedByPriority(context.Target, slotsComponent))
                    {
                        // Example: size 2 passes in a slot with 3 free places, but fails with two
                        // slots of 1 free place each.
                        if (inventorySystem.GetNumberOfFreeSlots(slotsComponent.Slots[pair.Key]) >= size)
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached with no executing entity, no SlotsComponent on the target, or no slot with
            // room.
            return false;
        }
    }
}
