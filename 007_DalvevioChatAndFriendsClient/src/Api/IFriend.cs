using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// Represents a user that is a good friend of yours.
    /// </summary>
    public interface IFriend : IUser
    {
        /// <summary>
        /// Stops making friends with your friend.
        /// </summary>
        IPromise<Nothing> BreakFriendship();

        /// <summary>
        /// Gets the origin of the friendship.
        /// </summary>
        string FriendshipOrigin { get; }
    }
}
