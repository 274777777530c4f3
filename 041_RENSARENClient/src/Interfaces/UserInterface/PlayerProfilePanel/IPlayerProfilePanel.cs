namespace RENSAREN.Client.Interfaces.UserInterface.PlayerProfilePanel
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The player profile panel interface.
    /// </summary>
    public interface IPlayerProfilePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Anchors where the soft and hard currency buttons are placed.
        /// </summary>
        ILogicGameObject ButtonSCAnchor { get; }
        ILogicGameObject ButtonHCAnchor { get; }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="playerViewModel">The player view model.</param>
        /// <param name="playerProfileViewModel">The player profile view model.</param>
        /// <param name="accountMetaDataViewModel">The account meta data view model.</param>
        /// <param name="clientMasterImageViewModel">The client master image view model.</param>
        /// <param name="addPanel">The add panel.</param>
        /// <param name="removePanel">The remove panel.</param>
        /// <param name="selectedContent">The selected content.</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IPlayerViewModel playerViewModel, IPlayerProfileViewModel playerProfileViewModel, IAccountMetaDataViewModel accountMetaDataViewModel, IClientMasterImageViewModel clientMasterImageViewModel, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removePanel, IObservableVariable<IContentViewModel> selectedContent, IUIContext uiContext);
    }
}
