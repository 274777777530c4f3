using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Turn event that adds the old and new TurnPhase to ATurnEvent's group and activatable-member
    /// snapshot. The constructor sets both phases, but they remain publicly writable fields.
    /// </summary>
    public class TurnPhaseChangedEvent : ATurnEvent, IEvent {
        public TurnPhase NewPhase;
        public TurnPhase OldPhase;

        public TurnPhaseChangedEvent(IGroupSequence sequence, IEntityGroup group, TurnPhase oldPhase, TurnPhase newPhase) : base(sequence, group) {
            OldPhase = oldPhase;
            NewPhase = newPhase;
        }
    }
}
