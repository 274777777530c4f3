/*
 * Declares a disposable panel for a single loadout slot, bound to a management service, the slot's
 * view model and the shared selected-content variable.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutSlotPanel
{
	public interface ILoadoutSlotPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// filterType is a runtime System.Type rather than a generic argument, so the filter is
		/// chosen by value at the call site. The slot view model is generic over IContentViewModel.
		/// </summary>
		void SetData(ILoadoutManagmentService loadoutManagmentService,
			ILoadoutSlotViewModel<IContentViewModel> slot,
			IObservableVariable<IContentViewModel> selectedContent,
			Type filterType,
			IUIContext uiContext);
	}
}
