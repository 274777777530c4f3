/*
 * Turn event implementing IEvent. Its constructor only forwards to ATurnEvent, which takes the
 * snapshot of activatable group members from the sequence.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class BattleReadyForTurnEvent : ATurnEvent, IEvent {
        public BattleReadyForTurnEvent(Gameworld.CommandProcessing.IGroupSequence sequence, Gameworld.CommandProcessing.IEntityGroup group)
            : base(sequence, group) {
        }
    }
}
