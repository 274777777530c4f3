/*
 * Event carrying an entity plus a flag for spawning inventory items as world objects. ToString
 * prints the type name and the entity, but not the flag.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class EntitySpawnVisualizationEvent : IEvent {
        public Entity Entity;
        public bool SpawnInventoryItemAsWorldObject;

        public override string ToString() {
            return string.Format("{0}(entity: {1})", nameof(EntitySpawnVisualizationEvent), this.Entity);
        }
    }
}
