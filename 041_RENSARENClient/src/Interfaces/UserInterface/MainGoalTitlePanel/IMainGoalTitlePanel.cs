/*
 * Declares a disposable panel that is given the main-goal view model and UI context, and exposes
 * its title label.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalTitlePanel
{
	public interface IMainGoalTitlePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IMainGoalDisplayViewModel mainGoalDisplayViewModel, IUIContext uiContext);
		ILogicLabel Title { get; }
	}
}
