/*
 * Event naming an entity and a slot with no item attached, unlike the inventory data events.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class InventorySizeChangedEvent : IEvent {
        public Entity Entity;
        public Slot Slot;
    }
}
