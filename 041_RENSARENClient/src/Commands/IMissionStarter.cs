/*
 * Starts a mission described by a shared StartLevelEvent payload.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;

namespace RENSAREN.Client.Commands
{
    public interface IMissionStarter
    {
        void StartMission( StartLevelEvent @event );
    }
}
