/*
 * Declares a league progression panel contract with two SetData overloads. Both take a callback
 * that adds a panel at an anchor, a callback that removes a panel, and the UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel
{
	public interface ILeagueProgressionPanel : IUserInterfaceBase, IValidProvider
	{
		/// <summary>
		/// This overload builds from player info, a season score service and a league tier
		/// calculator. Its removal callback is named removeAndDisposePanel.
		/// </summary>
		void SetData(
			IClientPlayerInfo playerInfo, 
			ISeasonScoreService scoreService, 
			Action<IUserInterfaceBase, IAnchorWrapper> addPanel, 
			Action<IUserInterfaceBase> removeAndDisposePanel, 
			IUIContext uiContext,
			ILeagueTierCalculator leagueTierCalculator
		);

		/// <summary>
		/// This overload takes its state from a reward screen state view model instead of player
		/// info, a score service and a tier calculator.
		/// </summary>
		void SetData(
			Action<IUserInterfaceBase, IAnchorWrapper> addPanel, 
			IRewardScreenStateViewModel rewardScreenStateViewModel, 
			Action<IUserInterfaceBase> removePanel, 
			IUIContext uiContext
		);
	}
}
