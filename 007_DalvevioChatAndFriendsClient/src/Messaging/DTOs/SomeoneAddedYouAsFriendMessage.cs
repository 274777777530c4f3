/*
 * Message holding the user data of someone who added the current user as a friend.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class SomeoneAddedYouAsFriendMessage : Message
    {
        public UserData UserData { get; set; }
    }
}
