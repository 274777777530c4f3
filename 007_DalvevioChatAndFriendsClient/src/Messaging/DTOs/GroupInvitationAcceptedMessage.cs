/*
 * Message holding the invitee's user data and the group whose invitation they accepted.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupInvitationAcceptedMessage : Message
    {
        public UserData Invitee { get; set; }
        public GroupData Group { get; set; }
    }
}
