/*
 * Panel contract that exposes its button and is set with an observable visibility flag, a click
 * callback, and a promise that resolves to the chat channel view model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatChatButtonPanel
{
    public interface ICombatChatButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		ILogicButton Button { get; }
		void SetData(IObservableValue<bool> isVisible, Action onClickCallback, IPromise<IChatChannelViewModel> channelPromise);
	}
}
