/*
 * Panel contract with two setup calls. SetData links it to the chat scene and an observable chat
 * channel view model with a UI context. SetLevelUpData supplies a level-up title panel and an
 * update dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatBarPanel
{
	public interface IChatBarPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IChatScene chatScene, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext);
	    void SetLevelUpData(ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher);
	}
}
