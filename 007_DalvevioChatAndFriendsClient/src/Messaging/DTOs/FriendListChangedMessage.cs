/*
 * Carries a user's UserData together with the kind of change made to the friend list.
 */
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class FriendListChangedMessage : Message
    {
        public UserData UserData { get; set; }
        public NotifyCollectionChangedAction Action { get; set; }
    }
}
