/*
 * Holds only the ending group. It neither derives from ATurnEvent nor implements IEvent.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class EndTurnEvent {
        public IEntityGroup Group { get; private set; }

        public EndTurnEvent( IEntityGroup group) {
            Group = group;
        }
    }
}
