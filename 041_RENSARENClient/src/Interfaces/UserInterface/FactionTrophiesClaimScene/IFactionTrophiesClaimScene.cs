/*
 * Declares the faction trophies claim scene contract. SetData takes the trophy overview and
 * achievement list view models, a callback for showing the faction trophies overview scene, and
 * the UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene
{
	public interface IFactionTrophiesClaimScene : IUserInterfaceScene
	{
		void SetData(
			IFactionTrophyOverviewViewModel factionTrophyOverviewViewModel, 
			IAchievementListViewModel achievementListViewModel, 
			Action showFactionTrophiesOverviewScene, 
			IUIContext uiContext
		);
	}
}
