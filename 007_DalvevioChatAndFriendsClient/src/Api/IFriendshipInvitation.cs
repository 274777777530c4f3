/*
 * Friendship invitation that exposes the related user and a way to decline it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    [PublicAPI]
    public interface IFriendshipInvitation
    {
        IUser User { get; }
        void Decline();
    }
}
