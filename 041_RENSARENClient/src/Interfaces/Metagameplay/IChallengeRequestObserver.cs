/*
 * Callback set registered through IChallengeController.AddObserver. Every callback receives the
 * affected IChallengeRequest, and the declined and aborted callbacks also receive a
 * ChallengeRequestAbortCode.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IChallengeRequestObserver
    {
        void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode);
        void OnChallengeReceived(IChallengeRequest challengeRequest);
        void OnChallengeCancelled(IChallengeRequest challengeRequest);
        void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest);
        void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode);
        void OnChallengeSent(IChallengeRequest challengeRequest);
        void OnChallengeRemoved(IChallengeRequest challengeRequest);
        void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest);
    }
}
