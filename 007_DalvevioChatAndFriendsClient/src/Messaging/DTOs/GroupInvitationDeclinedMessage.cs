/*
 * Message holding the invitee, the group, and the reason text for a declined invitation.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupInvitationDeclinedMessage : Message
    {
        public UserData Invitee { get; set; }
        public GroupData Group { get; set; }
        public string Reason { get; set; }
    }
}
