using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene
{
	/// <summary>
	/// Declares a scene set up with the main-goal view model and UI context. It exposes its window,
	/// black-screen and title panels as typed properties so callers can address each one
	/// individually.
	/// </summary>
	public interface IMainGoalDisplayScene : IUserInterfaceScene, IDisposable
	{
		void SetData(IMainGoalDisplayViewModel mainGoalDisplayViewModel, IUIContext uiContext);

		/// <summary>
		/// These accessors return the scene's child panels through their own interfaces rather than
		/// IUserInterfaceBase, so each child's members stay reachable.
		/// </summary>
		IMainGoalDisplayWindowPanel MainGoalDisplayWindowPanel { get; }
		IBlackScreenPanel BlackScreenPanel { get; }
		IMainGoalTitlePanel MainGoalTitlePanel { get; }
	}
}
