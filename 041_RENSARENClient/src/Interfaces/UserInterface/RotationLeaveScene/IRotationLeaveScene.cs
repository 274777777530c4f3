namespace RENSAREN.Client.Interfaces.UserInterface.RotationLeaveScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IRotationLeaveScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="viewModel">
        /// The view Model.
        /// </param>
        /// <param name="onCloseCallback">The on close callback.</param>
        /// <param name="balanceViewModels">The balance view models.</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IRotationLeaveItemViewModel viewModel, Action onCloseCallback, IBalanceViewModels balanceViewModels, IUIContext uiContext);
    }
}
