/*
 * Request payload for leaving the group given by integer id, with a free-text reason.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class LeaveGroupArgs
    {
        public Int32 GroupId { get; set; }
        public String Reason { get; set; }
    }
}
