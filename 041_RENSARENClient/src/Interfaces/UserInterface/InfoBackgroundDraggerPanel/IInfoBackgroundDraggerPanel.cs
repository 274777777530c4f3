/*
 * Declares an info background dragger panel contract, configured with a logic draggable panel and
 * the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoBackgroundDraggerPanel
{
	public interface IInfoBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext);
	}
}
