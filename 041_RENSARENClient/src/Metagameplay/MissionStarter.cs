/*
 * Passes a start-level event straight to the mission controller and does no other work, unlike the
 * debug starter, which also shows the loading screen.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Metagameplay
{
    public class MissionStarter : IMissionStarter
    {
        private readonly IMissionController mMissionController;

        public MissionStarter(IMissionController missionController)
        {
            mMissionController = missionController;
        }

        public void StartMission(StartLevelEvent @event)
        {
            mMissionController.StartMission(@event);
        }
    }
}
