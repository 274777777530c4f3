/*
 * Starts missions from StartLevelEvent data, exposes the current mission instance, and takes part
 * in the event system as an IEventSystemInterest.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;

namespace RENSAREN.Client.Mission
{
    public interface IMissionController : IEventSystemInterest
    {
        IMissionInstance Mission { get; }

        void StartMission( StartLevelEvent @event );
    }
}
