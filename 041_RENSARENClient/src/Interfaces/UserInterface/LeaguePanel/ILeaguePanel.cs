/*
 * Declares a league panel contract. SetData takes the league and player view models, a writable
 * observable isShowingOverview flag supplied by the caller, and a client master image view model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaguePanel
{
	public interface ILeaguePanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(
			ILeagueViewModel viewModel,
			IPlayerViewModel playerViewModel,
			IObservableVariable<bool> isShowingOverview,
			IClientMasterImageViewModel cientMasterImageViewModel
		);
	}
}
