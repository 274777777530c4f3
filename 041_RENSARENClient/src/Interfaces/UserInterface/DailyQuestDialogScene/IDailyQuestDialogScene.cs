/*
 * Declares the daily quest dialog scene contract, set up by SetData with a daily quest overview
 * view model and the balance view models.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;

namespace RENSAREN.Client.Interfaces.UserInterface.DailyQuestDialogScene
{
	public interface IDailyQuestDialogScene : IUserInterfaceScene
	{
		void SetData(IDailyQuestOverviewViewModel viewModel, IBalanceViewModels balanceViewModels);
	}
}
