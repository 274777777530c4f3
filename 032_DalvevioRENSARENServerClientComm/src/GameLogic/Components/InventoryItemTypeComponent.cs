/*
 * A component holding an item's InventoryItemType, which is Undefined unless set. Instantiate
 * returns a separate component object carrying the same Type value, so replacing Type on one does
 * not affect the other.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The category of an inventory item, which decides where it may be equipped.
    /// </summary>
    public class InventoryItemTypeComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public InventoryItemType Type { get; set; } = InventoryItemType.Undefined;

        [UsedImplicitly]
        public InventoryItemTypeComponent() {}

        public object Instantiate()
        {
            return new InventoryItemTypeComponent
            {
                Type = Type
            };
        }
    }
}
