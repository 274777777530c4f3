/*
 * Declares friendship-invitation lookups by user id and declining an invitation between two user
 * ids; both calls are synchronous, unlike the promise-based services.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IFriendshipInvitationsService
    {
        IEnumerable<string> GetInvitationsOf(string userId);

        void Decline(string fromUserId, string toUserId);
    }
}
