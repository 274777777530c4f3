/*
 * Event whose only payload is an Entity, set through a public field.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class EntityRespawnedEvent : IEvent {
        public Entity Entity;
    }
}
