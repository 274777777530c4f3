/*
 * Result of accepting a group invitation, holding a status code and a GroupData payload. Success
 * is the enum's first value (0), so a new instance reports Success until Code is set.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum AcceptInvitationResultCode
    {
        Success,
        AlreadyMember,
        InvitationNotFound,
        CapacityExceeded
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class AcceptInvitationResult
    {
        public AcceptInvitationResultCode Code { get; set; }
        public GroupData GroupData { get; set; }
    }
}
