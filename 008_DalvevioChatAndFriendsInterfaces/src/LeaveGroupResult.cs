/*
 * Result of a leave request; the codes cover success, the caller or the user being kicked not
 * being a member, and a missing group.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum LeaveGroupResultCode
    {
        Ok,
        YouAreNotTheGroupMember,
        UserToKickIsNotGroupMember,
        GroupNotExists
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class LeaveGroupResult
    {
        public LeaveGroupResultCode Code { get; set; }
    }
}
