/*
 * Event carrying an entity and whether it already existed. ToString shows the type name and the
 * entity, but not the IsExistingEntity flag.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class EntitySpawnedEvent : IEvent {
        public Entity Entity;
        public bool IsExistingEntity;

        public override string ToString() {
            return string.Format("{0}(entity: {1})", nameof(EntitySpawnedEvent), this.Entity);
        }
    }
}
