/*
 * Declares a scrollable Eula panel. It takes Eula window data, an external scrollbar and an accept
 * button, and exposes its draggable panel.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollEulaPanel
{
    using System;

    using RENSAREN.Client.Interfaces.Metagameplay;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollEulaPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(EulaWindowData data, ILogicScrollbar scrollBar, ILogicButton acceptButton, IUIContext uiContext);

        ILogicDraggablePanel DraggablePanel { get; }
    }
}
