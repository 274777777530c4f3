/*
 * Declares a hard currency window panel contract configured with a close action and the UI
 * context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.HardCurrencyWindowPanel
{
	public interface IHardCurrencyWindowPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(Action closeAction, IUIContext uiContext);
	}
}
