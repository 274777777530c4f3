/*
 * Result of inviting someone to a group; the code reports success or one of three refusals:
 * duplicate invitation, existing member, or unknown player.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum InviteResultCode
    {
        Success,
        DuplicateInvitation,
        AlreadyMember,
        PlayerNotFound
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class InviteResult
    {
        public InviteResultCode Code { get; set; }
    }
}
