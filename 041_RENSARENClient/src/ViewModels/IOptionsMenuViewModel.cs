/*
 * Gathers what an options menu needs: host and multiplayer flags, an observable player count, save
 * and load panel view models, player management, and commands to quit or load a campaign.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;

namespace RENSAREN.Client.ViewModels
{
	public interface IOptionsMenuViewModel : IDisposable
	{
		bool IsHost { get; }
		bool IsMultiplayerGame { get; }
        ObservableVariable<int> NumberOfPlayers { get; }
        bool IsSavegameEnabled { get; }

		ISavegamePanelViewModel SaveGameViewModel { get; }
		ISavegamePanelViewModel LoadGameViewModel { get; }

		IPlayerManagementPanelViewModel PlayerManagementPanelViewModel { get; }

		void QuitCampaign(Action mainMenuLoadedAction = null);
		void LoadCampaign(string savegame);
	}
}
