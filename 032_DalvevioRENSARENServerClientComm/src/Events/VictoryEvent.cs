/*
 * Event with no data; subscribers react to its type alone.
 */
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class VictoryEvent : IEvent {
    }
}
