/*
 * Outcome of deleting a group data key: Ok, missing group, or missing key.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum DeleteGroupDataResultCode
    {
        Ok,
        GroupNotFound,
        KeyNotFound
    }
}
