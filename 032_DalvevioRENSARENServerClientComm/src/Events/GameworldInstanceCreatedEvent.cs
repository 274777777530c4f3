/*
 * Event carrying a gameworld instance in a public field. ToString prints only the event type name,
 * not the instance.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class GameworldInstanceCreatedEvent : IEvent {
        public IGameworldInstance GameworldInstance;
        public override string ToString() {
            return string.Format("{0}", nameof(GameworldInstanceCreatedEvent));
        }
    }
}
