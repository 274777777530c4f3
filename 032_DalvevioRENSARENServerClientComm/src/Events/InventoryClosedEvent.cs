/*
 * Empty marker event; subscribers react to its type alone, with no payload.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;

    public class InventoryClosedEvent : IEvent {}
}
