/*
 * Event payload holding a single entity in a mutable public field.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Gameworld.Entities;

    public class BlissedEvent : IEvent {
        public Entity Entity;
    }
}
