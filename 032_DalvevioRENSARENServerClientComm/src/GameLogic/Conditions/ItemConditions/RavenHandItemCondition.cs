/*
 * Slot condition that accepts typed items except gear and heavy weapons.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class RavenHandItemCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public RavenHandItemCondition()
        {
        }

        public bool IsFulfilledBy(ItemSlotContext testee)
        {
            // An item without an InventoryItemTypeComponent fails. Otherwise the item passes
            // unless its type is Gear or HeavyWeapon.
            return testee.Item.TryGetComponent<InventoryItemTypeComponent>(out var type) &&
                   type.Type != InventoryItemType.Gear && type.Type != InventoryItemType.HeavyWeapon;
        }
    }
}
