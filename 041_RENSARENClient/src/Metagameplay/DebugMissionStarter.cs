/*
 * Builds a start-level event for a named map and hands it to the mission controller, then shows
 * the generic loading screen with its menu text cleared and the map name as its tip text.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;

namespace RENSAREN.Client.Metagameplay
{
    public class DebugMissionStarter : IDebugMissionStarter
    {
        private readonly IGenericLoadingScreenViewModel mGenericLoadingScreenViewModel;
        private readonly IMissionController mMissionController;

        public DebugMissionStarter(IMissionController missionController, IGenericLoadingScreenViewModel genericLoadingScreenViewModel)
        {
            mGenericLoadingScreenViewModel = genericLoadingScreenViewModel;
            mMissionController = missionController;
        }

        public void StartQuickStartMission(string mapname)
        {
            // Only the map name comes from the caller; the flag and the snapshot storage are the
            // same for every quick start.
            mMissionController.StartMission(new StartLevelEvent(mapname, false,
                new NullSavegameSnapshotStorage()));
            // The screen's texts are set before Show so that it appears with this map's name.
            mGenericLoadingScreenViewModel.SetLoadingMenuText(string.Empty, true);
            mGenericLoadingScreenViewModel.SetLoadingTipText(mapname);
            mGenericLoadingScreenViewModel.Show();
        }
    }
}
