/*
 * Event carrying a BattleObjectiveStateComponent in a public field, with no other data.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class ObjectiveStateChangedEvent : IEvent {
        public BattleObjectiveStateComponent StateComponent;
    }
}
