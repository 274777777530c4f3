namespace RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel;
    using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    /// <summary>
    /// The received challenges dialog scene interface.
    /// </summary>
    public interface IReceivedChallengesDialogScene : IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// Passes the requests on to the inner dialog panel exposed below.
        /// </summary>
        void SetData(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel, IUIContext uiContext);

        /// <summary>
        /// Gets the received challenges dialog panel.
        /// </summary>
        IReceivedChallengesDialogPanel ReceivedChallengesDialogPanel { get; }
    }
}
