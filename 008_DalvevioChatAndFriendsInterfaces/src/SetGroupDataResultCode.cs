/*
 * Outcome of setting a group data key: Success, or the group was not found.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum SetGroupDataResultCode
    {
        Success,
        GroupNotFound
    }
}
