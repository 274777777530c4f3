/*
 * Declares the Eula scrollbar panel. It is set up with only the UI context and exposes an
 * ILogicScrollbar, the type the scroll Eula panel's SetData accepts.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollEulaScrollBarPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IScrollEulaScrollBarPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IUIContext uiContext);
        ILogicScrollbar ScrollBar { get; }
    }
}
