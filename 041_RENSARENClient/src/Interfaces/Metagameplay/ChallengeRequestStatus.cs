/*
 * Declares challenges between players: abort codes, lifecycle status values and IChallengeRequest.
 * A request is updatable and disposable, exposes observable TimeLeft and Status, returns promises
 * of Nothing from SendInvite and Accept, and offers Cancel, Decline and MarkAsStarted.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    /// <summary>
    /// Values follow declaration order from 0, so Declined is 0 and Other is 5. Reordering them
    /// changes any stored numeric values.
    /// </summary>
    public enum ChallengeRequestAbortCode
    {
        Declined,
        TooManyRequests,
        Aborted,
        Error,
        TimeOut,
        Other
    }

    /// <summary>
    /// Only Declined and TooManyRequests share a name with an abort code. The two enums are
    /// separate types, so moving between them needs an explicit mapping.
    /// </summary>
    public enum ChallengeStatus
    {
        Open,
        Accepted,
        Declined,
        Cancelled,
        TooManyRequests,
        TimedOut,
        PlayerLeft,
        Failed,
        Started,
    }

    public interface IChallengeRequest : IDisposable, IUpdatableSystem
    {
        event Action<IChallengeRequest> OnChallengeeAcceptedInvitation;
        event Action<IChallengeRequest> OnChallengeInvitationAccepted;
        event Action<IChallengeRequest, ChallengeRequestAbortCode> OnInvitationDeclined;
        event Action<IChallengeRequest, ChallengeRequestAbortCode> OnChallengeAborted;
        event Action<IChallengeRequest> OnChallengeCancelled;
        event Action<IChallengeRequest> OnChallengeTimedOut;

        bool IsIncoming { get; }
        IObservableValue<float> TimeLeft { get; }
        Guid ChallengeeGuid { get; }
        IInvitation Invitation { get; }
        IObservableValue<ChallengeStatus> Status { get; }

        Dalvevio.Core.Compatibility.Promises.IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> SendInvite();
        void Cancel();
        void Decline();
        Dalvevio.Core.Compatibility.Promises.IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> Accept();
        void MarkAsStarted();
    }
}
