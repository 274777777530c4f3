/*
 * Declares a received challenges dialog panel that exposes its cancel button and content table. It
 * is filled from an incoming challenge requests view model together with the UI context.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IReceivedChallengesDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicButton CancelButton { get; }
        ILogicTable ContentTable { get; }

        void SetData(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel, IUIContext uiContext);
    }
}
