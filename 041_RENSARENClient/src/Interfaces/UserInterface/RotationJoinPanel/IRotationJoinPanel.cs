namespace RENSAREN.Client.Interfaces.UserInterface.RotationJoinPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    /// <summary>
    /// The rotation join panel interface.
    /// </summary>
    public interface IRotationJoinPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Gets the render texture.
        /// </summary>
        ILogicSimpleTexture RenderTexture { get; }

        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        /// <param name="onCloseCallback">The on close callback.</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IRotationJoinItemViewModel viewModel, Action onCloseCallback, IUIContext uiContext);
    }
}
