/*
 * Panel contract given an onSendError callback, an observable chat channel view model whose value
 * can be replaced, and a UI context in one SetData call.
 */
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatWindowPanel
{
	public interface IChatWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(Action onSendError, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext);
	}
}
