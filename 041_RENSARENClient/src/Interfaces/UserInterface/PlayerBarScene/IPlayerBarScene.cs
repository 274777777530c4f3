/*
 * Declares a disposable player bar scene that receives all of its dependencies in one SetData
 * call.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
    using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
    using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
    using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The player bar scene interface.
    /// </summary>
    public interface IPlayerBarScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// The chat, settings and received challenges scenes arrive already built. Also passed are
        /// the account meta data, master image and hard currency balance view models, and callbacks
        /// that open the player profile and the hard currency shop. The chat channel and the
        /// incoming challenge requests arrive as observables, so both can change after SetData.
        /// </summary>
        void SetData(IChatScene chatScene, IAccountMetaDataViewModel accountMetaDataViewModel, Action onPlayerProfileOpen, IClientMasterImageViewModel masterImageViewModel, IObservableValue<IChatChannelViewModel> chatChannelViewModel, Action openHardCurrencyShop, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, ISettingsScene settingsScene, IReceivedChallengesDialogScene receivedChallengesDialogScene, IObservableVariable<IIncomingChallengeRequestsViewModel> incomingChallengeRequestsViewModel);
    }
}
