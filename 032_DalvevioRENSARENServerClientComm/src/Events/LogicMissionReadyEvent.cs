/*
 * Event that hands subscribers the gameworld instance in a public field.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

    public class LogicMissionReadyEvent : IEvent {
        public IGameworldInstance GameworldInstance;
    }
}
