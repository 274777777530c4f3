/*
 * Message carrying a list of received group invitations. The list property is public, settable and
 * mutable, and the analyzer warnings that this design would raise are suppressed below. The list
 * is not initialized here, so it stays null until it is assigned.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;
using System.Collections.Generic;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupInvitationReceivedMessage : Message
    {
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "GroupInvitationReceivedMessage isn't really exposed to user")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists",
           Justification = "GroupInvitationReceivedMessage isn't really exposed to user")]
        public List<InvitationData> Invitations { get; set; }
    }
}
