using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Base class for all inventory/equipment events.
    /// NOTE: If you want to notify about container size changes/validations, use `InventorySizeChangedEvent` instead
    /// </summary>
    public abstract class InventoryDataEvent {
        /// <summary>
        /// Owner of the container; Item is the item entity involved and Slot is the slot it went
        /// into or left.
        /// </summary>
        public Entity Entity;
        public Entity Item;
        public Slot Slot;

        public override string ToString() {
            // Slot must not be null here, because Slot.Id is read without a check.
            return Entity + " " + Item + " " + Slot.Id;
        }
    }

    /// <summary>
    /// Triggerd when an inventory/equipment item has been added and the container size has to be validated
    /// </summary>
    public class InventoryChangedEvent : InventoryDataEvent, IEvent {
    }

    /// <summary>
    /// Triggerd when an inventory/equipment item has been added, but does not validate the container size
    /// </summary>
    public class InventoryItemAddedEvent : InventoryDataEvent, IEvent {
    }


    /// <summary>
    /// Triggerd when an inventory/equipment item has been removed
    /// </summary>
    public class InventoryItemRemovedEvent : InventoryDataEvent, IEvent {
    }
}
