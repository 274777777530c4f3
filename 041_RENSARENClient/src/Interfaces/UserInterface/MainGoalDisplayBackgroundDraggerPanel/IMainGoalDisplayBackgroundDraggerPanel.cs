/*
 * Declares a disposable panel whose SetData receives an update dispatcher and the draggable panel
 * it works with.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayBackgroundDraggerPanel
{
	public interface IMainGoalDisplayBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(IUpdateDispatcher updateDispatcher, ILogicDraggablePanel draggablePanel);
	}
}
