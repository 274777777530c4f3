/*
 * Slot condition that accepts only typed items that are not gear.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class NotGearItemCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public NotGearItemCondition()
        {
        }

        public bool IsFulfilledBy(ItemSlotContext testee)
        {
            // An item without an InventoryItemTypeComponent fails, because the && returns false
            // before the type is checked.
            return testee.Item.TryGetComponent<InventoryItemTypeComponent>(out var type) &&
                   type.Type != InventoryItemType.Gear;
        }
    }
}
