/*
 * Event with a target entity and an Open flag, both public fields.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class OptionsMenuEvent : IEvent {
        public Entity Target;
        public bool Open;
    }
}
