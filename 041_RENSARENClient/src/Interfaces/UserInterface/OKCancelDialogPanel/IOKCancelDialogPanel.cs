namespace RENSAREN.Client.Interfaces.UserInterface.OKCancelDialogPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    /// <summary>
    /// The OK/cancel dialog panel interface.
    /// </summary>
    public interface IOKCancelDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        /// <param name="onCloseAction">
        /// The on close action.
        /// </param>
        /// <param name="uiContext">
        /// The ui context.
        /// </param>
        void SetData(IOkCancelDialogViewModel viewModel, Action onCloseAction, IUIContext uiContext);
    }
}
