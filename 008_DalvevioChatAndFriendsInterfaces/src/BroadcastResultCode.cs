/*
 * Outcome codes for a broadcast: Ok, or the group was not found.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum BroadcastResultCode
    {
        Ok,
        GroupNotFound
    }
}
