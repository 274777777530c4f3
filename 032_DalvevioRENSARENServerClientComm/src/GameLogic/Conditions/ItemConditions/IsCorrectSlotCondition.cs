/*
 * Slot condition that passes when the item lists SlotId among its valid slots.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class IsCorrectSlotCondition : IItemSlotCondition
    {

        [UsedImplicitly]
        public IsCorrectSlotCondition()
        {
            
        }

        public bool IsFulfilledBy(ItemSlotContext context)
        {
            // An item without a ValidSlotsComponent fits no slot.
            if (!context.Item.TryGetComponent<ValidSlotsComponent>(out var validSlots))
            {
                return false;
            }
            // Checks the keys of the item's Slots dictionary. For example, with keys 1 and 3 and
            // SlotId 3 this returns true; with SlotId 2 it returns false.
            return validSlots.Slots.ContainsKey(SlotId);
        }

        /// <summary>
        /// Stays zero unless it is set, so an unconfigured condition tests slot 0.
        /// </summary>
        public int SlotId { get; set; }
    }
}
