/*
 * Builds the main menu's panel view models from injected services and forwards campaign loading to
 * a main menu manager that arrives later through Initialize. The constructor creates the character
 * selection, multiplayer, lobby and matchmaking panels itself and takes the load-game panel from
 * the caller. Dispose disposes the load-game, lobby, multiplayer and matchmaking panels.
 * Initialize must run before LoadMainMenuFromCampaign or LoadCampaign, because the manager field
 * stays null until then.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Configuration;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class MainMenuViewModel : IMainMenuViewModel, IDisposable
    {
        public ICampaignStartCharacterSelectionViewModel CharacterSelection { get { return mCharacterSelection; } }
        public IMultiplayerPanelViewModel MultiplayerPanel { get; }
        public IMatchmakingPanelViewModel MatchmakingPanel { get; }
        public ISavegamePanelViewModel LoadGameViewModel { get; }
        public IMultiplayerLobbyPanelViewModel MultiplayerLobbyPanel { get; }

        /// <summary>
        /// Kept as the concrete type so Initialize can hand the main menu manager on to it; the
        /// public property exposes it through the interface.
        /// </summary>
        private readonly CharacterSelectionViewModel mCharacterSelection;
        /// <summary>
        /// Not readonly because it is set in Initialize, after construction.
        /// </summary>
        private IMainMenuManager mMainMenuManager;

        public MainMenuViewModel(IStaticData staticData, IPlatform platform, IMultiplayerManager multiplayerManager, ISavegamePanelViewModel loadGameViewModel, BaseConfiguration baseConfiguration)
        {
            mCharacterSelection = new CharacterSelectionViewModel(staticData);
            MultiplayerPanel = new MultiplayerPanelViewModel(this, platform, multiplayerManager);
            MultiplayerLobbyPanel = new MultiplayerLobbyPanelViewModel(multiplayerManager, staticData, baseConfiguration);
            MatchmakingPanel = new MatchmakingPanelViewModel(this, multiplayerManager);
            LoadGameViewModel = loadGameViewModel;
        }

        public virtual void Dispose()
        {
            // The load-game panel comes from the caller but is disposed here, so its ownership
            // passes to this view model.
            LoadGameViewModel.Dispose();
            MultiplayerLobbyPanel.Dispose();
            MultiplayerPanel.Dispose();
            MatchmakingPanel.Dispose();
        }

        public void LoadMainMenuFromCampaign(Action mainMenuLoadedAction = null)
        {
            // The optional callback is passed through unchanged; before Initialize the manager is
            // null and this call throws.
            mMainMenuManager.LoadMainMenuFromCampaign(mainMenuLoadedAction);
        }

        public void LoadCampaign(string savegame)
        {
            mMainMenuManager.LoadCampaign(savegame);
        }

        internal void Initialize(IMainMenuManager mainMenuManager)
        {
            mMainMenuManager = mainMenuManager;
            mCharacterSelection.Initialize(mainMenuManager);
        }
    }
}
