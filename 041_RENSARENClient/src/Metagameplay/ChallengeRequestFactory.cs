/*
 * Creates challenge requests that share one session and one default timeout, either for a player
 * to challenge by Guid or from a received invitation.
 */
namespace RENSAREN.Client.Metagameplay
{
    using RENSAREN.Client.Interfaces.Metagameplay;
    using Dalvevio.ChatAndFriends.Client.Api;
    using Dalvevio.ChatAndFriends.Client.Api.Implementations;
    using System;

    public class ChallengeRequestFactory : IChallengeRequestFactory
    {
        private readonly ISession mSession;
        /// <summary>
        /// Passed unchanged to every request this factory creates.
        /// </summary>
        private readonly float mDefaultTimeout;

        public ChallengeRequestFactory(ISession session, float defaultTimeout)
        {
            mSession = session;
            mDefaultTimeout = defaultTimeout;
        }

        public IChallengeRequest Create(Guid challengeeGuid)
        {
            return new ChallengeRequest(mDefaultTimeout, challengeeGuid, mSession);
        }

        public IChallengeRequest Create(IInvitation invitation)
        {
            return new ChallengeRequest(mDefaultTimeout, invitation, mSession);
        }
    }
}
