namespace RENSAREN.Client.Interfaces.UserInterface.RotationLeavePanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The rotation leave panel interface.
    /// </summary>
    public interface IRotationLeavePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Gets the render texture.
        /// </summary>
        ILogicSimpleTexture RenderTexture { get; }

        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="observableContentViewModel">The observable content view model.</param>
        /// <param name="onCloseCallback">The on close callback.</param>
        /// <param name="balanceViewModels">The balance view models.</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IRotationLeaveItemViewModel viewModel, IObservableValue<IContentViewModel> observableContentViewModel, Action onCloseCallback, IBalanceViewModels balanceViewModels, IUIContext uiContext);
    }
}
