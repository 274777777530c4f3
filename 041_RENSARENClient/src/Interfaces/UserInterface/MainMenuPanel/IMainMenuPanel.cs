/*
 * Declares the main menu panel contract. A single SetData call supplies the menu view model, the
 * goal display scene, the notification and balance data, and callbacks for the profile, daily
 * quests, challenges and panel hosting.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.MainMenuPanel
{
	public interface IMainMenuPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// The trophy scenes arrive as Func factories, so they are built only when the panel
		/// invokes them. addPanel and removePanel leave hosting to the caller. startChallenge takes
		/// an int argument. openDailyQuestOverview receives an Action that is passed through to the
		/// opener.
		/// </summary>
		void SetData( IMainMenuViewModel mainMenuViewModel, Action openPlayerProfile, IMainGoalDisplayScene mainGoalDisplayScene, Action<Action> openDailyQuestOverview, IInventoryNotificationViewModel inventoryNotification, Func<IFactionTrophiesScene> createFactionTrophiesScene, Func<IFactionTrophiesClaimScene> createFactionTrophiesClaimScene, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removePanel, Action<int> startChallenge, IBalanceViewModels balanceViewModels, IUIContext uiContext );
	}
}
