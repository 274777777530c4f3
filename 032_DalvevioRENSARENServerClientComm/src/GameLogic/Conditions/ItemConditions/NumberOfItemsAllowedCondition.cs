/*
 * Slot condition that checks whether the target slot has room for another item.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class NumberOfItemsAllowedCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public NumberOfItemsAllowedCondition()
        {
            
        }

        public bool IsFulfilledBy(ItemSlotContext context)
        {
            
            var occupiedSlot = false;
            // An index of -1 or lower means no specific position, so only the capacity check below
            // applies.
            if (context.Index > -1)
            {
                // A position that already holds a non-null entity counts as allowed, because
                // placing the item there does not raise the item count.
                occupiedSlot = context.Slot.Inventory.TryGetValue(context.Index, out Entity occupant) && occupant != null;
            }
            
            // For example, with a maximum of 2 and two items already in the slot, index -1 gives
            // false, while an index whose position is occupied gives true.
            return occupiedSlot || context.Slot.Items.Count < context.Slot.NumberOfMaxAllowedItems;
        }
    }
}
