/*
 * Declares a window panel that takes the main-goal view model, a shared observable claiming flag,
 * a callback that hides the scene, and the UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayWindowPanel
{
	public interface IMainGoalDisplayWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IMainGoalDisplayViewModel mainGoalDisplayViewModel, IObservableVariable<bool> isClaiming, Action hideScene, IUIContext uiContext);
	}
}
