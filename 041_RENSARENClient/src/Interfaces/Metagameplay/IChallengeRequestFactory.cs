/*
 * Builds a challenge request from either a challengee Guid or an IInvitation.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Collections;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IChallengeRequestFactory
    {
        IChallengeRequest Create(Guid challengeeGuid);
        IChallengeRequest Create(IInvitation invitation);
    }
}
