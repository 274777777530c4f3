/*
 * Request payload for removing the user given by a Guid from the group given by integer id, with a
 * reason.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class RemoveGroupMemberArgs
    {
        public Guid UserIdentityHash { get; set; }
        public Int32 GroupId { get; set; }
        public String Reason { get; set; }
    }
}
