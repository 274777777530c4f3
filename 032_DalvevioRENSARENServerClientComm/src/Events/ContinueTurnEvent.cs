using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events
{
    /// <summary>
    /// Event send to continue the turn
    /// </summary>
    public class ContinueTurnEvent : ATurnEvent
    {
        /// <summary>
        /// Turn event sent to continue a turn that is already running.
        /// </summary>
        public ContinueTurnEvent(IGroupSequence sequence, IEntityGroup group) : base(sequence, group) {
        }
    }
}
