/*
 * Event carrying one readonly flag, fixed at construction, that tells subscribers whether the
 * battle is pacified.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;

    public class BattlePacifiedEvent : IEvent {
        public readonly bool IsBattlePacified;

        public BattlePacifiedEvent(bool isBattlePacified) {
            IsBattlePacified = isBattlePacified;
        }
    }
}
