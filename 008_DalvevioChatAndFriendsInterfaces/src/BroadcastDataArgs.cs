/*
 * Request payload naming a group by integer id with a string of data for it.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class BroadcastDataArgs
    {
        public int GroupId { get; set; }
        public string Data { get; set; }
    }
}
