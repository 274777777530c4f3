/*
 * Declares IEulaBackgroundDraggerPanel, whose SetData receives a logic draggable panel and the UI
 * context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.EulaBackgroundDraggerPanel
{
	public interface IEulaBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext);
	}
}
