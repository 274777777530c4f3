/*
 * Declares the main menu as the holder of its child panels: character selection, multiplayer,
 * savegame loading, lobby and matchmaking. It can load the menu from a campaign with an optional
 * callback, or load a campaign from a savegame string.
 */
#region Using Directives

using System;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IMainMenuViewModel : IDisposable
    {
        ICampaignStartCharacterSelectionViewModel CharacterSelection { get; }
        IMultiplayerPanelViewModel MultiplayerPanel { get; }
        ISavegamePanelViewModel LoadGameViewModel { get; }
        IMultiplayerLobbyPanelViewModel MultiplayerLobbyPanel { get; }
        IMatchmakingPanelViewModel MatchmakingPanel { get; }

        void LoadMainMenuFromCampaign(Action mainMenuLoadedAction = null);
        void LoadCampaign(string savegame);
    }
}
