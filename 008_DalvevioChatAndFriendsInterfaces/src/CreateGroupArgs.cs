/*
 * Request payload for creating a group: its name, an integer capacity and a persistence flag.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class CreateGroupArgs
    {
        public string GroupName { get; set; }
        public int Capacity { get; set; }
        public bool IsPersistent { get; set; }
    }
}
