/*
 * Event pairing an entity that stops being visible with the entity that loses sight of it.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class EntityDisappearingEvent : IEvent
    {
        public Entity DisappearingEntity;
        public Entity DisappearingForEntity;

        /// <summary>
        /// The observer comes first and the disappearing entity second, the reverse of the field
        /// order.
        /// </summary>
        public EntityDisappearingEvent(Entity disappearingForEntity, Entity disappearingEntity)
        {
            DisappearingEntity = disappearingEntity;
            DisappearingForEntity = disappearingForEntity;
        }

        public override string ToString()
        {
            return string.Format("{0}(entity: {1} disappearing for: {2})", "EntityDisappearingEvent", DisappearingEntity, DisappearingForEntity);
        }
    }
}
