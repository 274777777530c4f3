/*
 * Declares a disposable player profile scene. It is fed profile, player, account meta data and
 * master image view models, plus a callback that closes the profile.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.PlayerProfileScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    /// <summary>
    /// The player profile scene interface.
    /// </summary>
    public interface IPlayerProfileScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// Unlike most scenes here, no UI context is passed.
        /// </summary>
        void SetData(IPlayerProfileViewModel playerProfileViewModel, Action closePlayerProfile, IPlayerViewModel playerViewModel, IAccountMetaDataViewModel accountMetaDataViewModel, IClientMasterImageViewModel clientMasterImageViewModel);
    }
}
