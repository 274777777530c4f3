/*
 * Immutable event naming a despawned entity and whether it may be reactivated, both fixed once by
 * the constructor; ToString formats them for logs.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

    public class EntityDespawnedEvent : IEvent {

        public readonly Entity Entity;
        public readonly bool CanBeReactivated;

        public EntityDespawnedEvent(Entity entity, bool canBeReactivated) {
            this.Entity = entity;
            this.CanBeReactivated = canBeReactivated;
        }

        /// <inheritdoc />
        public override string ToString() {
            // nameof keeps the printed name in step with the class name.
            return $"{nameof(EntityDespawnedEvent)}(entity: {this.Entity}, canBeReactivated: {this.CanBeReactivated})";
        }
    }
}
