namespace RENSAREN.Client.Interfaces.UserInterface.RotationJoinScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IRotationJoinScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="rotationJoinItemViewModel">
        /// The rotation join Item View Model.
        /// </param>
        /// <param name="onCloseCallback">The on close callback.</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IRotationJoinItemViewModel rotationJoinItemViewModel, System.Action onCloseCallback, IUIContext uiContext);
    }
}
