/*
 * Declares the view model for one incoming challenge request. It gives the request, the
 * challenging player, and an observable status and time left. It also offers Accept and Decline,
 * and raises an event when an accept fails.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content
{
    public interface IIncomingChallengeRequestViewModel
    {
        IChallengeRequest ChallengeRequest { get; }

        IOtherPlayerViewModel OtherPlayerViewModel { get; }

        IObservableValue<ChallengeStatus> Status { get; }

        IObservableValue<float> TimeLeft { get; }

        event Action OnChallengeAcceptFailed;

        void Accept();

        void Decline();
    }
}
