/*
 * Slot subtype that adds a watermark string and a select-on-equip flag. Its Instantiate override
 * copies the base slot settings plus these two, so code that clones slots through the virtual
 * Slot.Instantiate keeps the EquipmentSlot type.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class EquipmentSlot : Slot
    {
        public string Watermark { get; set; } = "";

        public bool SelectItemWhenEquipped { get; set; }

        [UsedImplicitly]
        public EquipmentSlot() { }

        public override Slot Instantiate()
        {
            // Only configuration is copied: Inventory, Items and the additional-size table start
            // empty, and Condition is the same object as the template's.
            return new EquipmentSlot
            {
                Condition = this.Condition,
                Id = this.Id,
                InventorySize = this.InventorySize,
                InventoryWidth = this.InventoryWidth,
                Name = this.Name,
                NumberOfMaxAllowedItems = this.NumberOfMaxAllowedItems,
                SelectItemWhenEquipped = this.SelectItemWhenEquipped,
                AllowOnlyTwoSlotItems = this.AllowOnlyTwoSlotItems,
                Watermark = this.Watermark,
                HideIfEmpty = this.HideIfEmpty,
            };
        }
    }
}
