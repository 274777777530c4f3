/*
 * Friend is a User that also carries where the friendship came from and can end it.
 * BreakFriendship asks the friendship web service to remove the link between the session's own
 * account and this one. It then drops matching entries from the session's friends cache and
 * refreshes it.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Friend", Justification = "Friend is used as keyword in Visual Basic, but we do not care for VB")]
    sealed class Friend : User, IFriend
    {

        internal Friend(UserData userData, SessionContext connection) : base(userData, connection)
        {
            this.FriendshipOrigin = userData.FriendshipOrigin;
        }

        public IPromise<Nothing> BreakFriendship()
        {
            return this.SessionContext.WebServices.Friendship.RemoveFriend(this.SessionContext.AccountId, this.AccountId)
                .ContinueWith(x =>
                {
                    // Matching is by AccountId, not by object identity, so a different Friend
                    // instance for the same account is removed too.
                    this.SessionContext.FriendsCache.Remove(this.ByMatchingAccountId);
                    this.SessionContext.FriendsCache.Refresh();
                    return new Nothing();
                });
        }


        public string FriendshipOrigin { get; private set; }

        internal bool ByMatchingAccountId(IFriend arg)
        {
            return arg.AccountId == AccountId;
        }
    }
}
