/*
 * Request payload that names an invitation by integer id and carries a free-text reason for
 * declining it.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class DeclineInvitationArgs
    {
        public Int32 InvitationId { get; set; }
        public String Reason { get; set; }
    }
}
