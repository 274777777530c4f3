/*
 * Declares a player status message panel backed by a notification center view model and the UI
 * context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessagePanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.Common;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IPlayerStatusMessagePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
         void SetData(INotificationCenterViewModel viewModel, IUIContext uiContext);
    }
}
