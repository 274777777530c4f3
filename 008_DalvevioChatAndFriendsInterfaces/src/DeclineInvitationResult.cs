/*
 * Result of declining an invitation, wrapping a code of Success or InvitationNotFound.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum DeclineInvitationResultCode
    {
        /// <summary>
        /// Success is value 0, so a new result reports Success until Code is set.
        /// </summary>
        Success,
        InvitationNotFound
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class DeclineInvitationResult
    {
        public DeclineInvitationResultCode Code { get; set; }
    }
}
