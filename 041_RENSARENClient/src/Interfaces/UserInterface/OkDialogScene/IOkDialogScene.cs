/*
 * Declares a disposable OK dialog scene. Unlike the OK dialog panel, its SetData takes no dispose
 * or close callback.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.OkDialogScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IOkDialogScene : IUserInterfaceScene, IDisposable
    {
        void SetData(IOkDialogViewModel viewModel, IUIContext uiContext);
    }
}
