/*
 * Declares the chat scrollbar panel. It is set up with only the UI context and exposes an
 * ILogicScrollbar, the type the scroll chat panel's SetData accepts.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollChatScrollBarPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollChatScrollBarPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicScrollbar ScrollBar { get; }

        void SetData(IUIContext uiContext);
    }
}
