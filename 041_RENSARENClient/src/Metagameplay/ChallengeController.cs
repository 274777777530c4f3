/*
 * Tracks friendly-match challenges sent and received through a chat session, exposing the pending
 * incoming requests, their count and the single outgoing request as observable values. Session
 * invitations flagged as challenges go through OnInvitationReceived and OnChallengeInvitation into
 * the incoming list, while ChallengePlayer fills the outgoing slot. Once a request is registered
 * with the update dispatcher and subscribed to, its accept, decline, cancel, abort and timeout
 * events are forwarded to the registered observers. Each of those events ends in
 * RemoveChallengeRequest, the one place that unsubscribes, unregisters, drops and disposes a
 * request.
 */
namespace RENSAREN.Client.Metagameplay
{
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.ViewModels;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using RENSAREN.Core.Compability.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.ChatAndFriends.Client.Api;
    using Dalvevio.ChatAndFriends.Client.Api.Implementations;

    public class ChallengeController : IChallengeController, IDisposable
    {
        /// <summary>
        /// Observers are notified through Apply in insertion order; AddObserver keeps each observer
        /// in the list at most once.
        /// </summary>
        private readonly List<IChallengeRequestObserver> mObserverList;
        private readonly IObservableCollection<IChallengeRequest> mIncomingRequests;
        /// <summary>
        /// Upper bound on pending incoming requests; a new invitation is declined once the list
        /// already holds this many.
        /// </summary>
        private readonly int mMaxIncomingRequests;
        private readonly ISession mSession;
        /// <summary>
        /// Mirrors mIncomingRequests.Count and is reassigned after every add or remove so bound
        /// views see the current number.
        /// </summary>
        private readonly IObservableVariable<int> mIncomingRequestCount;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IChallengeRequestFactory mChallengeRequestFactory;
        /// <summary>
        /// Holds at most one outgoing request; null means a new challenge may be sent.
        /// </summary>
        private readonly ObservableVariable<IChallengeRequest> mOutgoingRequest;


        public IObservableCollection<IChallengeRequest> IncomingRequests
        {
            get
            {
                return mIncomingRequests;
            }
        }

        public IObservableValue<int> IncomingRequestCount
        {
            get
            {
                return mIncomingRequestCount;
            }
        }

        public IObservableValue<IChallengeRequest> OutgoingRequest
        {
            get
            {
                return mOutgoingRequest;
            }
        }

        public ChallengeController(ISession session, IUpdateDispatcher updateDispatcher, 
            IChallengeRequestFactory challengeRequestFactory, int maxIncomingRequests)
        {
            this.mSession = session;
            // The controller listens for invitations from construction on; Dispose detaches this
            // handler.
            this.mSession.InvitationReceived += OnInvitationReceived;
            mUpdateDispatcher = updateDispatcher;
            this.mChallengeRequestFactory = challengeRequestFactory;
            this.mMaxIncomingRequests = maxIncomingRequests;
            this.mIncomingRequestCount = new ObservableInt(0);
            this.mOutgoingRequest = new ObservableVariable<IChallengeRequest>(null);
            this.mIncomingRequests = new ObservableCollection<IChallengeRequest>(new List<IChallengeRequest>());
            this.mObserverList = new List<IChallengeRequestObserver>();

        }

        private void OnInvitationReceived(object sender, InvitationsReceivedEventArgs e)
        {
            // Only invitations whose GroupData has an "IsChallenge" entry set to true are handled;
            // that value must be a bool, or the cast throws.
            foreach (var invitation in e.Invitations)
            {
                object isChallengeValue;
                if (!invitation.GroupData.TryGetValue("IsChallenge", out isChallengeValue))
                    continue;
                var isChallenge = (bool)isChallengeValue;
                if (!isChallenge)
                    continue;

                // An invitation with the same Timestamp as a pending incoming request is treated
                // as already seen and skipped, so repeated delivery adds no second request.
                var loopInvitation = invitation;
                if (mIncomingRequests.Any(a => a.IsIncoming && a.Invitation.Timestamp == loopInvitation.Timestamp))
                    continue;
                OnChallengeInvitation(invitation);
            }
        }

        public void ChallengePlayer(Guid playerGuid)
        {
            if (mOutgoingRequest.Value != null)
            {
                Logger.Info("ChallengeController.ChallengePlayer(): " +
                            "Cannot challenge Player {0}, because we already have an outgoing challenge", playerGuid);
                return;
            }

            Logger.Info("ChallengeController.ChallengePlayer(): Challenging Player {0}", playerGuid);

            var challengeRequest = mChallengeRequestFactory.Create(playerGuid);
            // The slot is filled before the asynchronous send, so a second call made while the
            // invite is in flight is already rejected by the null check above.
            mOutgoingRequest.Value = challengeRequest;
            challengeRequest.SendInvite()
                .Then(
                    p =>
                    {
                        // The outgoing slot must still hold this request when the send completes.
                        if (challengeRequest != mOutgoingRequest.Value)
                            throw new InvalidOperationException("This should not happen. Ever. ");

                        // Events are subscribed and the request is registered for updates only
                        // after the invite was sent; on failure RemoveChallengeRequest clears the
                        // slot and disposes the request.
                        SubscribeToChallengeRequest(challengeRequest);
                        mObserverList.Apply(a => a.OnChallengeSent(challengeRequest));
                        mUpdateDispatcher.Register(mOutgoingRequest.Value);
                    })
                .OnError(p =>
                {
                    Logger.Warning("ChallengeController.ChallengePlayer(): " +
                                   "An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
                        p.Error.GetType(), p.Error.Message, p.Error.StackTrace);

                    RemoveChallengeRequest(challengeRequest);
                });
        }

        public void AddObserver(IChallengeRequestObserver challengeRequestObserver)
        {
            if (!mObserverList.Contains(challengeRequestObserver))
            {
                mObserverList.Add(challengeRequestObserver);
            }
        }

        public void RemoveObserver(IChallengeRequestObserver challengeRequestObserver)
        {
            mObserverList.Remove(challengeRequestObserver);
        }

        private void SubscribeToChallengeRequest(IChallengeRequest challengeRequest)
        {
            challengeRequest.OnInvitationDeclined += OnInvitationDeclined;
            challengeRequest.OnChallengeInvitationAccepted += OnChallengeInvitationAccepted;
            challengeRequest.OnChallengeeAcceptedInvitation += OnChallengeeAcceptedInvitation;
            challengeRequest.OnChallengeAborted += OnChallengeAborted;
            challengeRequest.OnChallengeCancelled += OnChallengeCancelled;
            challengeRequest.OnChallengeTimedOut += OnChallengeTimedOut;
        }

        private void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
        {
            mObserverList.Apply(a => a.OnChallengeeAcceptedInvitation(challengeRequest));
            RemoveChallengeRequest(challengeRequest);
        }

        private void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
            mObserverList.Apply(a => a.OnInvitationDeclined(challengeRequest, abortCode));
            RemoveChallengeRequest(challengeRequest);
        }

        private void OnChallengeCancelled(IChallengeRequest challengeRequest)
        {
            mObserverList.Apply(a => a.OnChallengeCancelled(challengeRequest));
            RemoveChallengeRequest(challengeRequest);
        }

        /// <summary>
        /// Both flags are read before removal, because RemoveChallengeRequest clears the outgoing
        /// slot and the incoming entry; observers receive the timeout as OnChallengeAborted with
        /// the TimeOut code, and the throw comes only after cleanup.
        /// </summary>
        private void OnChallengeTimedOut(IChallengeRequest challengeRequest)
        {
            var isOutgoing = mOutgoingRequest.Value != null && mOutgoingRequest.Value == challengeRequest;
            var isIncoming = mIncomingRequests.Contains(challengeRequest);

            mObserverList.Apply(a => a.OnChallengeAborted(challengeRequest, ChallengeRequestAbortCode.TimeOut));
            RemoveChallengeRequest(challengeRequest);

            if (!isIncoming && !isOutgoing)
                throw new InvalidOperationException("Received TimeOut of Challenge that we don't know!");
        }

        /// <summary>
        /// Unsubscribes first so the request raises no further handlers here, then tells observers
        /// while the request is still in IncomingRequests or OutgoingRequest, then drops it from
        /// whichever holds it and disposes it last.
        /// </summary>
        private void RemoveChallengeRequest(IChallengeRequest challengeRequest)
        {
            if (challengeRequest == null)
                throw new InvalidOperationException("This should never happend and if your code caused this, shame on you.");

            UnSubscribeFromChallengeRequest(challengeRequest);
            mUpdateDispatcher.Unregister(challengeRequest);
            var applyRequest = challengeRequest;

            mObserverList.Apply(a => a.OnChallengeRemoved(applyRequest));
            if(mIncomingRequests.Contains(challengeRequest))
            {
                mIncomingRequests.Remove(challengeRequest);
                // Keeps the observable count in step with the collection, e.g. 3 pending minus
                // this one gives 2.
                mIncomingRequestCount.Value = mIncomingRequests.Count;
            }

            if(mOutgoingRequest.Value == challengeRequest)
            {
                mOutgoingRequest.Value = null;
            }

            challengeRequest.Dispose();
        }

        private void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode reason)
        {
            mObserverList.Apply(a => a.OnChallengeAborted(challengeRequest, reason));
            RemoveChallengeRequest(challengeRequest);
        }

        private void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
        {
            mObserverList.Apply(a => a.OnChallengeInvitationAccepted(challengeRequest));
            RemoveChallengeRequest(challengeRequest);
        }

        private void OnChallengeInvitation(IInvitation invitation)
        {
            Logger.Info("ChallengeController.OnChallengeInvitation(): Received Challenge by Player {0}", invitation.Inviter.AccountId);

            // always one challenge per player.
            var challengeRequest = mChallengeRequestFactory.Create(invitation);
            // An earlier pending request from the same inviter, matched by ChallengeeGuid against
            // the inviter's AccountId, is declined so one player does not keep two challenges
            // open.
            var duplicate = mIncomingRequests.FirstOrDefaultAotCompatible(a => a.ChallengeeGuid == invitation.Inviter.AccountId);
            if(duplicate != null)
            {
                duplicate.Decline();
            }

            // With a limit of 3 and 3 pending, 3 >= 3 declines the invitation with the
            // TooManyRequests code sent as its numeric string; a limit of 0 declines every
            // invitation.
            var declineChallenge = IncomingRequests.Count >= mMaxIncomingRequests;
            if(declineChallenge)
            {
                invitation.Decline(((int)ChallengeRequestAbortCode.TooManyRequests).ToString());
                challengeRequest.Dispose();
            }
            else
            {
                AddIncomingRequest(challengeRequest);
                mUpdateDispatcher.Register(challengeRequest);
                SubscribeToChallengeRequest(challengeRequest);
            }
        }

        /// <summary>
        /// Updates the collection and the count before notifying observers, so OnChallengeReceived
        /// sees the new request included.
        /// </summary>
        private void AddIncomingRequest(IChallengeRequest challengeRequest)
        {
            mIncomingRequests.Add(challengeRequest);
            mIncomingRequestCount.Value = mIncomingRequests.Count;
            mObserverList.Apply(a => a.OnChallengeReceived(challengeRequest));
        }

        private void UnSubscribeFromChallengeRequest(IChallengeRequest challengeRequest)
        {
            challengeRequest.OnInvitationDeclined -= OnInvitationDeclined;
            challengeRequest.OnChallengeInvitationAccepted -= OnChallengeInvitationAccepted;
            challengeRequest.OnChallengeeAcceptedInvitation -= OnChallengeeAcceptedInvitation;
            challengeRequest.OnChallengeAborted -= OnChallengeAborted;
            challengeRequest.OnChallengeCancelled -= OnChallengeCancelled;
            challengeRequest.OnChallengeTimedOut -= OnChallengeTimedOut;
        }

        /// <summary>
        /// The incoming list is copied and cleared before the requests are declined, so any removal
        /// triggered by a decline finds nothing left in the list to remove.
        /// </summary>
        public void Dispose()
        {
            mSession.InvitationReceived -= OnInvitationReceived;
            var requests = mIncomingRequests.ToArray();
            mIncomingRequests.Clear();
            foreach (var r in requests)
            {
                r.Decline();
            }
            if (mOutgoingRequest.Value != null)
            {
                mOutgoingRequest.Value.Cancel();
                mOutgoingRequest.Value = null;
            }
        }
    }
}
