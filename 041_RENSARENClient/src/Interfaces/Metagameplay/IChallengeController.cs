/*
 * Exposes challenges as observable state: incoming requests as a collection with a separate count,
 * and one outgoing request value. ChallengePlayer takes a player Guid, and observers can be added
 * and removed.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IChallengeController : IDisposable
    {
        IObservableCollection<IChallengeRequest> IncomingRequests { get; }
        IObservableValue<int> IncomingRequestCount { get; }
        IObservableValue<IChallengeRequest> OutgoingRequest { get; }

        void ChallengePlayer(Guid playerGuid);

        void AddObserver(IChallengeRequestObserver challengeRequestObserver);
        void RemoveObserver(IChallengeRequestObserver challengeRequestObserver);
    }
}
