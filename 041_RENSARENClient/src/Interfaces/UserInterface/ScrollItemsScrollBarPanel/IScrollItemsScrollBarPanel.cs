/*
 * Declares the items scrollbar panel. It exposes its scrollbar, and its SetData receives a
 * draggable panel and an update dispatcher.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollItemsScrollBarPanel
{
    using System;

    using RENSAREN.Core.Compability.Interfaces.Timing;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollItemsScrollBarPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicScrollbar ScrollBar { get; }

        void SetData(ILogicDraggablePanel draggablePanel, IUpdateDispatcher updateDispatcher);
    }
}
