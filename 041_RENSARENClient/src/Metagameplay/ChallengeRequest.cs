/*
 * Tracks one challenge between the local player and one other player through an observable status
 * that starts at Open and moves to Accepted, Declined, Cancelled, TimedOut, Failed, PlayerLeft or
 * Started. An outgoing request creates a two-member group, tags it as a challenge and invites the
 * other player. An incoming request wraps a received invitation and joins the inviter's group on
 * Accept. Group membership events, session decline events and the per-tick Update countdown change
 * the status and raise the matching events. After MarkAsStarted, SendInvite, Cancel, Decline and
 * Accept return without acting, and declines are ignored; Dispose leaves the group and detaches
 * from the session.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Metagameplay
{
	public class ChallengeRequest : IChallengeRequest, IDisposable, IUpdatableSystem
	{
	    /// <summary>
	    /// Set only for incoming requests, and its presence is exactly what IsIncoming reports.
	    /// </summary>
	    private readonly IInvitation mInvitation;
		private readonly IObservableVariable<ChallengeStatus> mStatus;
		private readonly IObservableVariable<float> mTimeLeft;
		private readonly ISession mSession;
		/// <summary>
		/// The group whose events are currently handled; SetGroup replaces it and UnSubscribeGroup
		/// leaves it and clears it.
		/// </summary>
		private IGroup mGroup;
		/// <summary>
		/// For an incoming request this is the inviter's account id; for an outgoing one it is the
		/// invitee's.
		/// </summary>
		private readonly Guid mOtherPlayerGuid;
		/// <summary>
		/// These delegate fields back the custom event accessors below, so the class invokes them
		/// directly after a null check.
		/// </summary>
		private Action<IChallengeRequest, ChallengeRequestAbortCode> mOnChallengeAbortedDelegate;
		private Action<IChallengeRequest> mOnChallengeCancelledDelegate;
		private Action<IChallengeRequest> mOnChallengeTimedOutDelegate;
		private Action<IChallengeRequest, ChallengeRequestAbortCode> mOnInvitationDeclinedDelegate;
		private Action<IChallengeRequest> mOnChallengeInvitationAcceptedDelegate;
		private Action<IChallengeRequest> mOnChallengeeAcceptedInvitationDelegate;

		public bool IsIncoming
		{
            get { return mInvitation != null; }
		}

        public IObservableValue<float> TimeLeft { get { return mTimeLeft; } }

		public Guid ChallengeeGuid
		{
			get { return mOtherPlayerGuid; }
		}

        public IInvitation Invitation { get { return mInvitation; } }

		public IObservableValue<ChallengeStatus> Status
		{
			get { return mStatus; }
		}

		/// <summary>
		/// The chained constructor reads invitation.Inviter before this body runs, so invitation
		/// must not be null here.
		/// </summary>
		public ChallengeRequest(float initialTimeLeft, IInvitation invitation, ISession session) :
            this(initialTimeLeft, invitation.Inviter.AccountId, session)
		{
			mInvitation = invitation;
		}

		/// <summary>
		/// The session subscription made here is removed only in Dispose.
		/// </summary>
		public ChallengeRequest(float initialTimeLeft, Guid otherPlayerGuid, ISession session)
		{
			mSession = session;
			mStatus = new ObservableChallengeStatus(ChallengeStatus.Open);
			mOtherPlayerGuid = otherPlayerGuid;
		    mTimeLeft = new ObservableFloat(initialTimeLeft);
			mSession.InvitationDeclined += OnChallengeInvitationDeclined;
		}

        /// <summary>
        /// Declines by anyone other than the other player are ignored. The reason string is parsed
        /// as a ChallengeRequestAbortCode name: "Aborted" maps to that code, while an unknown or
        /// null reason makes Enum.Parse throw and is reported as Other.
        /// </summary>
        private void OnChallengeInvitationDeclined(object sender, InvitationDeclinedEventArgs e)
        {
            if (mStatus.Value == ChallengeStatus.Started) return;
            if (e.Invitee.AccountId != ChallengeeGuid) return;
            mStatus.Value = ChallengeStatus.Declined;
            if (mOnInvitationDeclinedDelegate != null)
            {
                try
                {
                    var reason = (ChallengeRequestAbortCode)Enum.Parse(typeof (ChallengeRequestAbortCode), e.Reason);
                    mOnInvitationDeclinedDelegate(this, reason);
                }
                catch
                {
                    mOnInvitationDeclinedDelegate(this, ChallengeRequestAbortCode.Other);
                }
               
            }
        }

        /// <summary>
        /// Acts only while Open, so the first valid join moves the status to Accepted and later
        /// joins are ignored. A null user or any account other than the expected player throws
        /// instead.
        /// </summary>
        private void OnMemberJoined(object sender, MemberJoinedEventArgs e)
		{
		    if (mStatus.Value != ChallengeStatus.Open) return;
            if (e.User == null) throw new InvalidOperationException(string.Format("Was expecting Player {0} to join group instead we got a null user.", mOtherPlayerGuid));
		    if (e.User.AccountId != mOtherPlayerGuid)
		        throw new InvalidOperationException(string.Format("Was expecting Player {0} to join group instead we got {1}",
                                                                mOtherPlayerGuid, e.User.AccountId));

			mStatus.Value = ChallengeStatus.Accepted;
            if (mOnChallengeeAcceptedInvitationDelegate != null) mOnChallengeeAcceptedInvitationDelegate(this);
        }

        /// <summary>
        /// Acts only while Accepted. The status changes before the group is left, and
        /// OnChallengeAborted is raised last with the Aborted code.
        /// </summary>
        private void OnMemberLeft(object sender, MemberLeftEventArgs e)
        {
            if (mStatus.Value != ChallengeStatus.Accepted) return;
            if (e.PlayerWhoLeftGroup != mOtherPlayerGuid) throw new InvalidOperationException(string.Format("A Player {0} left the group that should have never been in there.", mOtherPlayerGuid));

            mStatus.Value = ChallengeStatus.PlayerLeft;
            if (mGroup == null) throw new InvalidOperationException("We receive events from a group that we don't know about!");
            mGroup.Leave("Other player Left, so we're leaving, too.");
            if (mOnChallengeAbortedDelegate != null) mOnChallengeAbortedDelegate(this, ChallengeRequestAbortCode.Aborted);
        }

        /// <summary>
        /// The steps run in sequence: leave any previous group, create a group for 2 members, set
        /// the "IsChallenge" data, then invite the other player. The returned promise resolves only
        /// when the invite reports Success. Any other result code, or an error at any step, goes to
        /// HandleInviteError.
        /// </summary>
        public IPromise<Nothing> SendInvite()
        {
            var returnPromise = new Promise<Nothing>();

            // Once started, the returned promise is never set.
            if (mStatus.Value == ChallengeStatus.Started) return returnPromise;
            UnSubscribeGroup("Leaving old group.");
            // The name joins both account ids, for example "CHALLENGEREQUEST_<own id>_<other
            // id>_".
            var groupName = string.Format("CHALLENGEREQUEST_{0}_{1}_", mSession.AccountId, mOtherPlayerGuid);

            mSession.CreateGroup(groupName, 2, false).Then(groupPromise =>
            {
                // The group is subscribed before the invite goes out, so a join by the invitee
                // reaches OnMemberJoined.
                SetGroup(groupPromise.Value);

                mGroup.SetData("IsChallenge", true).Then(setPromise =>
                {
                    mGroup.Invite(mSession.GetUser(mOtherPlayerGuid)).Then(invitePromise =>
                    {
                        if (invitePromise.Value == InviteResultCode.Success)
                            returnPromise.Set(new Nothing());
                        else
                            HandleInviteError(returnPromise, new InvalidOperationException("Invite failed."));
                    }).OnError(invitePromise =>
                    {
                        HandleInviteError(returnPromise, invitePromise.Error);
                    });
                }).OnError(setPromise =>
                {
                    HandleInviteError(returnPromise, setPromise.Error);
                });
            })
                .OnError(groupPromise => HandleInviteError(returnPromise, groupPromise.Error));
            
            return returnPromise;
        }

        /// <summary>
        /// Marks the request as Failed, leaves the group if one was created, and rejects the
        /// caller's promise with the exception.
        /// </summary>
        private void HandleInviteError(Promise<Nothing> returnPromise, Exception exception)
        {
            mStatus.Value = ChallengeStatus.Failed;
            if (mGroup != null) mGroup.Leave("Error on invite");
            returnPromise.Set(exception);
        }

        /// <summary>
        /// The previous group is left and detached first, so handlers are never attached to two
        /// groups at once.
        /// </summary>
        private void SetGroup(IGroup group)
        {
            UnSubscribeGroup("Setting new group.");
            mGroup = group;
            mGroup.MemberJoined += OnMemberJoined;
            mGroup.MemberLeft += OnMemberLeft;
        }

        /// <summary>
        /// The group step runs on every call, but OnChallengeCancelled is raised only the first
        /// time. It is raised before the status changes, so handlers still see the previous status.
        /// </summary>
        public void Cancel()
        {
            if (mStatus.Value == ChallengeStatus.Started) return;
            UnSubscribeGroup();
            if (mStatus.Value == ChallengeStatus.Cancelled) return;
            if (mOnChallengeCancelledDelegate != null) mOnChallengeCancelledDelegate(this);

            mStatus.Value = ChallengeStatus.Cancelled;
        }

        /// <summary>
        /// Only an incoming request that is not yet Accepted or Started can be declined. It
        /// declines with an empty reason and raises OnChallengeCancelled, not OnInvitationDeclined.
        /// </summary>
        public void Decline()
        {
            if (mStatus.Value == ChallengeStatus.Started) return;
            if (mStatus.Value == ChallengeStatus.Accepted) return;
            if (mInvitation == null) return;

            mInvitation.Decline("");
            mStatus.Value = ChallengeStatus.Declined;
            if (mOnChallengeCancelledDelegate != null) mOnChallengeCancelledDelegate(this);

        }

		/// <summary>
		/// Throws for outgoing requests. A null group from the invitation rejects the promise and
		/// cancels the request. Otherwise the status becomes Accepted, the new group is subscribed,
		/// the promise resolves, and then OnChallengeInvitationAccepted is raised. If the accept
		/// fails, the promise is rejected and OnChallengeCancelled is raised, but the status stays
		/// unchanged.
		/// </summary>
		public IPromise<Nothing> Accept()
		{
			var promise = new Promise<Nothing>();

			if (mStatus.Value == ChallengeStatus.Started) return promise;

            if (mInvitation == null)
            {
                throw new InvalidOperationException("Cannot accept outgoing or uninitialized challenge!");
            }

		    mInvitation.Accept()
		        .Then(p =>
		        {
                    if (p.Value == null)
                    {
                        promise.Set(new Exception("Group not found."));
                        Cancel();
                        return;
                    }

                    UnSubscribeGroup();
                    mStatus.Value = ChallengeStatus.Accepted;
					SetGroup(p.Value);
		            promise.Set(new Nothing());
                    if (mOnChallengeInvitationAcceptedDelegate != null) mOnChallengeInvitationAcceptedDelegate(this);
		        }).OnError(p =>
		        {
		            promise.Set(p.Error);
                    if (mOnChallengeCancelledDelegate != null) mOnChallengeCancelledDelegate(this);
		        });
			return promise;
		}

        /// <summary>
        /// Sets the status from any state. From then on the guards in the other methods stop all
        /// further changes.
        /// </summary>
        public void MarkAsStarted()
        {
            mStatus.Value = ChallengeStatus.Started;
        }

        /// <summary>
        /// Each accessor adds or removes handlers on the matching private delegate field.
        /// </summary>
        public event Action<IChallengeRequest> OnChallengeeAcceptedInvitation
        {
            add { mOnChallengeeAcceptedInvitationDelegate += value; }
            remove { mOnChallengeeAcceptedInvitationDelegate -= value; }
        }

        public event Action<IChallengeRequest> OnChallengeInvitationAccepted
        {
            add
            {
                mOnChallengeInvitationAcceptedDelegate += value;
            }
            remove
            {
                mOnChallengeInvitationAcceptedDelegate -= value;
            }
        }

        public event Action<IChallengeRequest, ChallengeRequestAbortCode> OnInvitationDeclined
        {
            add { mOnInvitationDeclinedDelegate += value; }
            remove { mOnInvitationDeclinedDelegate -= value; }
        }

		public event Action<IChallengeRequest, ChallengeRequestAbortCode> OnChallengeAborted
		{
            add { mOnChallengeAbortedDelegate += value; }
            remove { mOnChallengeAbortedDelegate -= value; }
 		}

		public event Action<IChallengeRequest> OnChallengeCancelled
		{
            add { mOnChallengeCancelledDelegate += value; }
            remove { mOnChallengeCancelledDelegate -= value; }
		}

		public event Action<IChallengeRequest> OnChallengeTimedOut
		{
            add { mOnChallengeTimedOutDelegate += value; }
            remove { mOnChallengeTimedOutDelegate -= value; }
		}

        /// <summary>
        /// Handlers are detached before Leave is called, and the field is cleared. Later calls do
        /// nothing until SetGroup stores a new group.
        /// </summary>
        private void UnSubscribeGroup(string reason = null)
        {
			if (mGroup != null)
			{
                mGroup.MemberJoined -= OnMemberJoined;
                mGroup.MemberLeft -= OnMemberLeft;
			    mGroup.Leave(reason ?? "");
                mGroup = null;
			}
        }

        /// <summary>
        /// Counts down only while Open and while time is left, subtracting FixedDeltaTime each
        /// tick. With 0.5 left and a step of 0.2, the values go to 0.3, then 0.1, then -0.1, and
        /// the third tick times out. An initial value of zero or less never times out.
        /// </summary>
        public void Update(IDeltaTime delta)
        {
            if (mStatus.Value != ChallengeStatus.Open) return;
            if(mTimeLeft.Value > 0)
            {
                mTimeLeft.Value -= delta.FixedDeltaTime;
                
                if (mTimeLeft.Value <= 0)
                {
                    mStatus.Value = ChallengeStatus.TimedOut;
                    
                    // An incoming request declines its invitation. An outgoing one leaves its
                    // group and logs any error from that leave, and it throws if it has no group.
                    if (IsIncoming)
                    {
                        mInvitation.Decline("Timed out.");
                        Logger.Info("ChallengeRequest.Update(): Declined because of timeout");
                    }
                    else
                    {
                        if(mGroup == null) throw new InvalidOperationException("Timer ran on ChallengeRequest without group and invitation!");

                        mGroup.Leave("Request timed out.").OnError(p => Logger.Error("ChallengeRequest.Update(): Exception occured when trying to leave Group: {0}:\n{1}\n----------- StackTrace -----------\n{2}", p.Error.GetType(), p.Error.Message, p.Error.StackTrace));
                    }
                    // The status is already TimedOut at this point, so later ticks return at the
                    // first check and this event fires once.
                    if (mOnChallengeTimedOutDelegate != null) mOnChallengeTimedOutDelegate(this);
                }
            }
        }

        public void Dispose()
        {
            UnSubscribeGroup("Disposing.");
			mSession.InvitationDeclined -= OnChallengeInvitationDeclined;
        }
    }
}
