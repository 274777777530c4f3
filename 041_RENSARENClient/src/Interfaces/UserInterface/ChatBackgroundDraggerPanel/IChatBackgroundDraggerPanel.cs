/*
 * Panel contract that is handed a draggable panel and a UI context, and exposes its own
 * drag-contents element to callers as BackgroundDragger.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatBackgroundDraggerPanel
{
	public interface IChatBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
	    void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext);

	    ILogicDragPanelContents BackgroundDragger { get; }
    }
}
