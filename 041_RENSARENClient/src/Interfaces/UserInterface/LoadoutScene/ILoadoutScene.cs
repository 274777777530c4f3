/*
 * Declares the loadout scene contract. The two SetData overloads pass the info screen factory,
 * paging model, match type and balance data. LateSetData is where the loadout view model arrives,
 * together with the paging model again.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutScene
{
	public interface ILoadoutScene : IUserInterfaceScene, IDisposable
	{
		void SetData(IInfoScreenFactory infoScreenFactory, IPagingViewModel<IContentViewModel> pagingViewModel, Action action, MatchType matchType, IBalanceViewModels balanceViewModels);
		/// <summary>
		/// Same as the overload above but without the Action argument.
		/// </summary>
		void SetData(IInfoScreenFactory infoScreenFactory, IPagingViewModel<IContentViewModel> pagingViewModel, MatchType matchType, IBalanceViewModels balanceViewModels);
		/// <summary>
		/// Neither SetData overload takes an ILoadoutViewModel, so the scene has one only after
		/// this call. The paging view model is passed here again.
		/// </summary>
		void LateSetData(IPagingViewModel<IContentViewModel> pagingViewModel, ILoadoutViewModel loadoutViewModel);
		void OnClosed();
	}
}
