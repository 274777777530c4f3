/*
 * Tracks the one challenge the local player has sent and shows it to the UI as observables:
 * whether a challenge is active, its time left, and a view model of the challenged player. It
 * registers with the challenge controller in its constructor, reacts to the controller's
 * callbacks, and unregisters in Dispose. OnChallengeSent replaces any earlier request, loads the
 * challengee's player info asynchronously and mirrors the request's countdown. Decline, acceptance
 * by the challengee, removal and disposal all go through DisposeActiveChallenge, which cancels the
 * tracked request, unhooks the countdown and clears the shown player.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class OutgoingChallengeViewModel : IOutgoingChallengeRequestViewModel, IChallengeRequestObserver, IDisposable
    {
        private readonly IChallengeController mChallengeController;
        private readonly IAccountSystemCommunication mAccountSystemCommunication;
        private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
        private readonly IObservableVariable<bool> mIsActive;
        /// <summary>
        /// The only request being tracked, or null when there is none. It is assigned only in
        /// OnChallengeSent.
        /// </summary>
        private IChallengeRequest mActiveChallengeRequest;
        private readonly IObservableVariable<float> mTimeLeft;
        private readonly ObservableOtherPlayerViewModel mChallengeeViewModel;
        
        /// <summary>
        /// Explicit accessors wrap the private delegate. Only OnInvitationDeclined raises it,
        /// passing the abort code.
        /// </summary>
        public event Action<ChallengeRequestAbortCode> OnChallengeDeclinedEvent
        {
            add
            {
                mOnChallengeDeclinedEventDelegate += value;
            }

            remove
            {
                mOnChallengeDeclinedEventDelegate -= value;
            }
        }
        
        private Action<ChallengeRequestAbortCode> mOnChallengeDeclinedEventDelegate;

        public OutgoingChallengeViewModel(IChallengeController challengeController, IAccountSystemCommunication accountSystemCommunication,
            IOtherPlayerViewModelFactory otherPlayerViewModelFactory)
        {
            mChallengeController = challengeController;
            mAccountSystemCommunication = accountSystemCommunication;
            mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
            mActiveChallengeRequest = null;
            mChallengeeViewModel = new ObservableOtherPlayerViewModel(null);
            mIsActive = new ObservableBool(false);
            mTimeLeft = new ObservableFloat(0);
            mChallengeController.AddObserver(this);
        }

        /// <summary>
        /// Subscribers are told before the scene closes. The request is not compared with the
        /// tracked one, so any decline closes the current challenge.
        /// </summary>
        public void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
            if(mOnChallengeDeclinedEventDelegate != null) mOnChallengeDeclinedEventDelegate(abortCode);
            CloseScene();
        }

        public void OnChallengeReceived(IChallengeRequest challengeRequest)
        {
            
        }
        
        /// <summary>
        /// Clears the reference only for the tracked request. Unlike DisposeActiveChallenge, it
        /// does not call Cancel and leaves TimeLeft and the challengee view model as they are.
        /// </summary>
        public void OnChallengeCancelled(IChallengeRequest challengeRequest)
        {
            if (challengeRequest == mActiveChallengeRequest)
            {
                mActiveChallengeRequest = null;
                mIsActive.Value = false;
            }
        }
        
        public void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
        {
            
        }

        /// <summary>
        /// Closing the scene calls Cancel on the tracked request, which is the same request the
        /// challengee just accepted.
        /// </summary>
        public void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
        {
            CloseScene();
        }
        public void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
            
        }
        
        /// <summary>
        /// IsActive is turned off first, so bound UI reacts before the request is cancelled and
        /// cleared.
        /// </summary>
        private void CloseScene()
        {
            mIsActive.Value = false;
            DisposeActiveChallenge();
        }
        
        /// <summary>
        /// DisposeActiveChallenge runs before the new request is stored, so it cancels and unhooks
        /// the previous request and not the new one. It also clears the challengee view model until
        /// the asynchronous player info arrives. Fetch errors are only logged as warnings, which
        /// leaves the view model null.
        /// </summary>
        public void OnChallengeSent(IChallengeRequest challengeRequest)
        {
            mIsActive.Value = challengeRequest != null;
            DisposeActiveChallenge();
            
            var challengeeGuid = challengeRequest.ChallengeeGuid;
            mAccountSystemCommunication.GetPlayerInfos(challengeeGuid).Then(p => mChallengeeViewModel.Value = mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(challengeeGuid, p.Value)).OnError(ep => Logger.Warning("OutgoingChallengeViewModel.OnChallengeSent(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", ep.Error.GetType(), ep.Error.Message, ep.Error.StackTrace));
            mActiveChallengeRequest = challengeRequest;
            if (mActiveChallengeRequest != null)
            {
                mActiveChallengeRequest.TimeLeft.ValueChanged += OnTimeLeftChanged;
            }
        }

        /// <summary>
        /// ResetTimeLeft must run while the reference is still set, because it unsubscribes through
        /// that reference.
        /// </summary>
        private void DisposeActiveChallenge()
        {
            mChallengeeViewModel.Value = null;
            if (mActiveChallengeRequest != null)
            {
                mActiveChallengeRequest.Cancel();
                ResetTimeLeft();
                mActiveChallengeRequest = null;
            }
        }

        private void ResetTimeLeft()
        {
            if (mActiveChallengeRequest != null) mActiveChallengeRequest.TimeLeft.ValueChanged -= OnTimeLeftChanged;
            mTimeLeft.Value = 0;
        }

        /// <summary>
        /// Copies the request's countdown into this class's own observable, so UI bindings stay on
        /// one object across requests.
        /// </summary>
        private void OnTimeLeftChanged(float timeLeft)
        {
            mTimeLeft.Value = timeLeft;
        }
       
        /// <summary>
        /// Ignores removals of requests other than the tracked one.
        /// </summary>
        public void OnChallengeRemoved(IChallengeRequest challengeRequest)
        {
            if (challengeRequest == mActiveChallengeRequest)
            {
                mIsActive.Value = false;
                DisposeActiveChallenge();
            }
        }

        public IObservableValue<bool> IsActive
        {
            get { return mIsActive; }
        }

        public IObservableValue<float> TimeLeft
        {
            get { return mTimeLeft; }
        }
        
        public IObservableValue<IOtherPlayerViewModel> ChallengeeViewModel
        {
            get { return mChallengeeViewModel; }
        }
        
        /// <summary>
        /// Only asks the request to cancel. Local state changes only through the controller
        /// callbacks or Dispose.
        /// </summary>
        public void Cancel()
        {
            if (mActiveChallengeRequest != null) mActiveChallengeRequest.Cancel();
        }

        /// <summary>
        /// Cancels any tracked request before unregistering, so no callbacks arrive after disposal.
        /// </summary>
        public void Dispose()
        {
            DisposeActiveChallenge();
            mChallengeController.RemoveObserver(this);
        }
    }
}
