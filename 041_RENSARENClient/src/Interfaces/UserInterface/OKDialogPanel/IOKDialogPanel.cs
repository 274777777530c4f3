/*
 * Declares an OK dialog panel filled from an OK dialog view model. A dispose callback is passed to
 * it along with the UI context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.OKDialogPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IOKDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IOkDialogViewModel data, Action disposeCallback, IUIContext uiContext);
    }
}
