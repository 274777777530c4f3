/*
 * Declares the scrollbar side of a scroll list: it exposes a scrollbar of the type
 * IScrollListPanel.SetData takes.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollListScrollBarPanel
{
    public interface IScrollListScrollBarPanel : IUserInterfaceBase, IValidProvider
    {
        ILogicScrollbar ScrollBar { get; }

    	void SetData(IUIContext uiContext);
    }
}
