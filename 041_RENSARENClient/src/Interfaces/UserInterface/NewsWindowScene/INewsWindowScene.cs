/*
 * Declares a disposable news window scene. It is fed a news window view model, a callback that
 * closes the scene, and the UI context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.NewsWindowScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface INewsWindowScene : IUserInterfaceScene, IDisposable
    {
         void SetData(INewsWindowViewModel viewModel, Action onCloseNewsWindowScene, IUIContext uiContext);
    }
}
