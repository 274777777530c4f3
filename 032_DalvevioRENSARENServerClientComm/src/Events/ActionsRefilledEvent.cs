/*
 * Event payload carrying one entity group in a public field for subscribers.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;

    public class ActionsRefilledEvent : IEvent {
        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.IEntityGroup Group;
    }
}
