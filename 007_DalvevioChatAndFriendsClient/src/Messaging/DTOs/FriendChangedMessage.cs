/*
 * Carries an account's updated UserData; User subscriptions use it to track online state.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class FriendChangedMessage : Message
    {
        public UserData UserData { get; set; }
    }
}
