/*
 * Event pairing an entity that becomes visible with the entity it becomes visible to.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class EntityAppearingEvent : IEvent
    {
        public Entity AppearingEntity;
        public Entity AppearingForEntity;

        /// <summary>
        /// The observer is the first argument and the appearing entity the second, the reverse of
        /// the field order.
        /// </summary>
        public EntityAppearingEvent(Entity appearingForEntity, Entity appearingEntity)
        {
            AppearingEntity = appearingEntity;
            AppearingForEntity = appearingForEntity;
        }

        public override string ToString()
        {
            return string.Format("{0}(entity: {1} appearing for: {2})", "EntityAppearingEvent", AppearingEntity, AppearingForEntity);
        }
    }
}
