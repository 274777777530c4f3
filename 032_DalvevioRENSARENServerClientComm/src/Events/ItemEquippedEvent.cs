/*
 * Event carrying an entity, an item, and the slot it concerns. ToString lists the type name,
 * entity, item and slot.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class ItemEquippedEvent : IEvent {
        public Entity Entity;
        public Entity Item;
        public Slot Slot;

        public override string ToString() {
            return string.Format("{0}(entity: {1}, item: {2}, slot: {3})", nameof(ItemEquippedEvent), Entity, Item, Slot);
        }
    }
}
