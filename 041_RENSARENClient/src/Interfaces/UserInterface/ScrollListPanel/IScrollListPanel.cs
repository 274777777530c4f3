/*
 * Declares a scrollable list panel that holds other UI panels added through Add and is wired to an
 * external scrollbar and UI context through SetData.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollListPanel
{
    public interface IScrollListPanel : IUserInterfaceBase, IValidProvider
    {
        void Add(IUserInterfaceBase panel);

        void SetData(ILogicScrollbar scrollBar, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
