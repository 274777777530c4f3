/*
 * Observes a challenge controller and opens the loadout screen for a friendly match when a
 * challenge is accepted on either side. It registers itself with the controller on construction
 * and unregisters in Dispose. OpenLoadout builds a friendly-match search view-model factory from
 * the injected adapter, dispatcher and configuration and passes it with the request to the
 * supplied open callback. All other observer callbacks do nothing.
 */
namespace RENSAREN.Client.Metagameplay
{
    using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
    using RENSAREN.Client.Interfaces.Configuration;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using System;

    public class ChallengeMatchHandler : IChallengeRequestObserver, IDisposable
    {
        private readonly Action<IMatchmakingSearchViewModelFactory, IChallengeRequest> mOpenLoadout;
        /// <summary>
        /// Stored but never invoked by any member here.
        /// </summary>
        private readonly Action mCloseLoadout;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IChallengeController mChallengeController;

        public ChallengeMatchHandler(Action<IMatchmakingSearchViewModelFactory, IChallengeRequest> openLoadout,
            Action closeLoadout,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
            IUpdateDispatcher updateDispatcher,
            BaseConfiguration baseConfiguration,
            IChallengeController challengeController)
        {
            mOpenLoadout = openLoadout;
            mCloseLoadout = closeLoadout;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mUpdateDispatcher = updateDispatcher;
            mBaseConfiguration = baseConfiguration;
            mChallengeController = challengeController;
            // Registration happens in the constructor, so the handler receives events as soon as
            // it exists, until Dispose is called.
            mChallengeController.AddObserver(this);
        }

        /// <summary>
        /// The opponent is identified to the search factory by the request's ChallengeeGuid in its
        /// string form.
        /// </summary>
        private void OpenLoadout(IChallengeRequest challengeRequest)
        {
            mOpenLoadout(new FriendlyMatchSearchViewModelFactory(
                mMetaGameplayCommunicationAdapter,
                mUpdateDispatcher,
                mBaseConfiguration,
                challengeRequest.ChallengeeGuid.ToString()), challengeRequest);
        }

        public void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
        }

        public void OnChallengeReceived(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeCancelled(IChallengeRequest challengeRequest)
        {
        }

        /// <summary>
        /// This and OnChallengeeAcceptedInvitation both open the loadout, covering acceptance by
        /// either side.
        /// </summary>
        public void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
        {
            OpenLoadout(challengeRequest);
        }

        public void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
        }

        public void OnChallengeSent(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeRemoved(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
        {
            OpenLoadout(challengeRequest);
        }

        public void Dispose()
        {
            mChallengeController.RemoveObserver(this);
        }
    }
}
