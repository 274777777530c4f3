/*
 * Request payload inviting the account given by a Guid into the group given by integer id.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class InviteGroupArgs
    {
        public Int32 GroupId { get; set; }
        public Guid Invitee { get; set; }
    }
}
