/*
 * Event payload recording an entity's team switch, holding both the previous and the new team.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Gameworld;
    using Gameworld.Entities;

    public class EntityTeamChangedEvent : IEvent {
        public Entity Entity;
        public Team TeamOld;
        public Team TeamNew;
    }
}
