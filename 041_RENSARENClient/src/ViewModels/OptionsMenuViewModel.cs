/*
 * Backs the options menu: it holds the save, load and player-management panel view models and
 * passes quit and load requests to the main menu view model. It also keeps an observable player
 * count in step with the multiplayer lobby. The count is set from the multiplayer manager in the
 * constructor and then updated by a LobbyMemberChanged handler, which Dispose removes before
 * disposing the panels.
 */
namespace RENSAREN.Client.ViewModels
{
    using System;
    using Audio;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Multiplayer;
    using Savegames;

    using UnityEngine;
    using UserInterface.ViewModels.SystemUI;

    public class OptionsMenuViewModel : IOptionsMenuViewModel
    {
        private readonly IMainMenuViewModel mMainMenuViewModel;
        private readonly ISavegameManager mSavegameManager;
        private readonly IMultiplayerManager mMultiplayerManager;

        public OptionsMenuViewModel(IMainMenuViewModel mainMenuViewModel, ISavegamePanelViewModel saveGameViewModel,
            ISavegamePanelViewModel loadGameViewModel, IPlayerManagementPanelViewModel playerManagementPanelViewModel,
            ISavegameManager savegameManager, IMultiplayerManager multiplayerManager)
        {
            mMainMenuViewModel = mainMenuViewModel;
            mSavegameManager = savegameManager;
            mMultiplayerManager = multiplayerManager;

            SaveGameViewModel = saveGameViewModel;
            LoadGameViewModel = loadGameViewModel;
            PlayerManagementPanelViewModel = playerManagementPanelViewModel;
            // The count is seeded before subscribing, so the UI has a value even if no lobby
            // change ever fires.
            NumberOfPlayers.Value = mMultiplayerManager.NumberOfPlayers;
            mMultiplayerManager.LobbyMemberChanged += OnLobbyMemberChanged;
        }

        public void Dispose()
        {
            // Unsubscribing first stops the manager from calling back into this instance after its
            // panels are disposed.
            mMultiplayerManager.LobbyMemberChanged -= OnLobbyMemberChanged;
            // Only this panel is null-checked, so the save and load panels must be non-null when
            // Dispose runs.
            PlayerManagementPanelViewModel?.Dispose();
            SaveGameViewModel.Dispose();
            LoadGameViewModel.Dispose();
        }

        public ISavegamePanelViewModel SaveGameViewModel { get; }
        public ISavegamePanelViewModel LoadGameViewModel { get; }
        public ObservableVariable<int> NumberOfPlayers { get; } = new ObservableVariable<int>(0);
        public IPlayerManagementPanelViewModel PlayerManagementPanelViewModel { get; }

        /// <summary>
        /// These flags read the managers on each access instead of caching, so they always show the
        /// current state.
        /// </summary>
        public bool IsMultiplayerGame => mMultiplayerManager.IsMultiplayerGame;

        public bool IsSavegameEnabled => mSavegameManager.IsEnabled;
        public bool IsHost => mMultiplayerManager.IsHost;

        public void QuitCampaign(Action mainMenuLoadedAction = null)
        {
            mMainMenuViewModel.LoadMainMenuFromCampaign(mainMenuLoadedAction);
        }

        public void LoadCampaign(string savegame)
        {
            mMainMenuViewModel.LoadCampaign(savegame);
        }

        private void OnLobbyMemberChanged(Lobby lobby)
        {
            // A null lobby keeps the previous count rather than resetting it to zero.
            if (lobby != null)
            {
                NumberOfPlayers.Value = lobby.MemberCount;
            }
        }
    }
}
