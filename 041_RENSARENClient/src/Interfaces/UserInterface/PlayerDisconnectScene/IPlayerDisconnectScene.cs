/*
 * Declares a disposable player disconnect scene that takes only a player disconnect view model.
 * Unlike most scenes here, it gets no UI context and no close callback.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IPlayerDisconnectScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>The set data.</summary>
        /// <param name="playerDisconnectViewModel">The player disconnect view model.</param>
        void SetData(IPlayerDisconnectViewModel playerDisconnectViewModel);
    }
}
