/*
 * Declares the collection of incoming challenge request view models together with an observable
 * count. It also observes challenge requests and is IDisposable, so whoever creates it must
 * dispose it.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content
{
    public interface IIncomingChallengeRequestsViewModel : IChallengeRequestObserver, IDisposable
    {
        IObservableCollection<IIncomingChallengeRequestViewModel> IncomingChallengeRequestViewModels { get; }
        IObservableValue<int> IncomingChallengeRequestCount { get; }
    }
}
