/*
 * Request payload that identifies one invitation by its integer id.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class InvitationArgs
    {
        public Int32 InvitationId { get; set; }
    }
}
