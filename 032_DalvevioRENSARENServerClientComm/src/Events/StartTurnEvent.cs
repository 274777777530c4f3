/*
 * Turn event that only forwards to ATurnEvent. Unlike BattleReadyForTurnEvent, it does not
 * implement IEvent.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class StartTurnEvent : ATurnEvent {
        public StartTurnEvent( IGroupSequence sequence, IEntityGroup group) : base(sequence, group) {}
    }
}
