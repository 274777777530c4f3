/*
 * Event naming a single entity in a public field. ToString prints the type name and the entity.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events
{
    public class SkillLoadoutChangeEvent : IEvent
    {
        public Entity Entity;

        public override string ToString()
        {
            return string.Format("{0}(entity: {1})", nameof(SkillLoadoutChangeEvent), Entity);
        }
    }
}
