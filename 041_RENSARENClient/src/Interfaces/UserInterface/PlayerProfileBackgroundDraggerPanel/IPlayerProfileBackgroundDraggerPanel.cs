/*
 * Declares a player profile background dragger panel. Its only input is a draggable panel, which
 * is handed to it through SetData.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.PlayerProfileBackgroundDraggerPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    /// <summary>
    /// The player profile background dragger panel interface.
    /// </summary>
    public interface IPlayerProfileBackgroundDraggerPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ILogicDraggablePanel dragablePanel);
    }
}
