/*
 * Declares the faction trophies scene contract, configured by SetData with an achievement list
 * view model and the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene
{
	public interface IFactionTrophiesScene : IUserInterfaceScene
	{
		void SetData(IAchievementListViewModel achievementListViewModel, IUIContext uiContext);
	}
}
