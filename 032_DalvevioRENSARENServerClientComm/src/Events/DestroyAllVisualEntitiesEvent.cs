/*
 * Event payload carrying one entity in a public field for subscribers.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class DestroyAllVisualEntitiesEvent : IEvent {
        public Entity Entity;
    }
}
