/*
 * Profile-level view model that owns the main menu view model and builds player management panels
 * on demand. The constructor creates a load-game savegame panel and passes it into a new main menu
 * view model, which then owns and disposes it. Initialize passes the main menu manager down, and
 * Dispose logs the call and disposes the main menu.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Core.Compatibility.Logging;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class ProfileUIViewModel : IProfileUIViewModel, IDisposable
    {
        public IMainMenuViewModel MainMenuViewModel { get { return mMainMenuViewModel; } }

        private readonly MainMenuViewModel mMainMenuViewModel;
        private readonly IStaticData mStaticData;
        private readonly IMultiplayerManager mMultiplayerManager;

        public ProfileUIViewModel(IStaticData staticData, IPlatform platform, IMultiplayerManager multiplayerManager, ISavegameManager savegameManager, BaseConfiguration baseConfiguration)
        {
            mStaticData = staticData;
            mMultiplayerManager = multiplayerManager;
            // The load-game panel has no game context, so it can list saves but not write them.
            var loadGameModel = SavegamePanelViewModel.CreateForLoadGameDisplay(savegameManager);
            mMainMenuViewModel = new MainMenuViewModel(staticData, platform, multiplayerManager, loadGameModel, baseConfiguration);
        }

        public virtual void Dispose()
        {
            Logger.Default.Info($"{nameof(ProfileUIViewModel)}.{nameof(Dispose)}()");
            mMainMenuViewModel.Dispose();
        }

        /// <summary>
        /// Each call returns a new instance that is not tracked here, so the caller is responsible
        /// for disposing it.
        /// </summary>
        public IPlayerManagementPanelViewModel CreatePlayerManagementPanelViewModel(IMissionCommands missionCommand, Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.MetaSystemsContext currentGameContext)
        {
            return new PlayerManagementPanelViewModel(mMultiplayerManager, mStaticData, missionCommand, currentGameContext);
        }

        public void Initialize(IMainMenuManager mainMenuManager)
        {
            mMainMenuViewModel.Initialize(mainMenuManager);
        }
    }
}
