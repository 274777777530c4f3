/*
 * Event pairing an entity with the stage it moved into; Stage comes from EntitySystem through a
 * static using.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Gameworld.Entities;
    using static Gameworld.Entities.EntitySystem;

    public class EntityStageChangedEvent : IEvent {
        public Entity Entity;
        public Stage Stage;

        /// <inheritdoc />
        public override string ToString() {
            // Reads Stage.Identifier, so Stage must be assigned before this is logged.
            return string.Format("{0}(entity: {1}, newStage: {2})", typeof(EntityStageChangedEvent).Name, Entity, Stage.Identifier);
        }
    }
}
