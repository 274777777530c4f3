namespace RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    /// <summary>
    /// Panel that shows the state held by the player disconnect view model.
    /// </summary>
    public interface IPlayerDisconnectPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="playerDisconnectViewModel">
        /// The player disconnect view model.
        /// </param>
        void SetData(IPlayerDisconnectViewModel playerDisconnectViewModel);
    }
}
