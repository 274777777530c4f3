/*
 * Declares a scrollable chat panel whose scrollbar is supplied through SetData and whose draggable
 * panel is exposed to callers.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollChatPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The scroll chat panel interface.
    /// </summary>
    public interface IScrollChatPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// The chat channel is passed as an observable value, so the channel the panel shows can
        /// change after SetData.
        /// </summary>
        void SetData(ILogicScrollbar scrollBar, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
