/*
 * Declares the view model for an outgoing challenge. It gives whether the challenge is active, the
 * time left and the challenged player, offers Cancel, and raises a declined event carrying an
 * abort code.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content
{
    public interface IOutgoingChallengeRequestViewModel : IChallengeRequestObserver, IDisposable
    {
    	IObservableValue<bool> IsActive { get; }

        IObservableValue<float> TimeLeft { get; }

        IObservableValue<IOtherPlayerViewModel> ChallengeeViewModel { get; }

    	event Action<ChallengeRequestAbortCode> OnChallengeDeclinedEvent;

    	void Cancel();
    }
}
