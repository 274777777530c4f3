/*
 * Declares the active-content panel contract. It observes the shared selected-content variable and
 * is linked to the info panel through its concrete interface.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActivePanel
{
	public interface ILoadoutContentActivePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// isLoadout is a plain flag set once here. The management service and balance view models
		/// are supplied by the caller, and the info panel is typed as ILoadoutContentInfoPanel
		/// rather than IUserInterfaceBase, so its SetData overloads are reachable.
		/// </summary>
		void SetData( IObservableVariable<IContentViewModel> selectedContent,
			ILoadoutContentInfoPanel loadoutContentInfoPanel,
			bool isLoadout,
			ILoadoutManagmentService loadoutManagementService,
			IBalanceViewModels balanceViewModels,
			IUIContext uiContext );
	}
}
