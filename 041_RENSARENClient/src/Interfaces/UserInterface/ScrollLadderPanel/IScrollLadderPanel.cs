/*
 * Declares a scrollable ladder panel filled from a league board view model. It has Add and Remove
 * for child panels and exposes its draggable panel.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollLadderPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollLadderPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void Add(IUserInterfaceBase panel);

        /// <summary>
        /// entryCount and entity arrive together with the board and scrollbar. The interface places
        /// no range on entryCount.
        /// </summary>
        void SetData(ILeagueBoardViewModel leagueBoard, int entryCount, string entity, ILogicScrollbar scrollBar, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }

        void Remove(IUserInterfaceBase panel);
    }
}
