/*
 * Description of a chat group: id, name, channel name, persistence flag, capacity and member
 * account Guids.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class GroupData
    {
        public GroupData()
        {
            // Members starts as an empty array rather than null, so it can be enumerated until a
            // caller assigns something else.
            Members = new Guid[0];
        }

        public Int32 Id { get; set; }
        public String GroupName { get; set; }
        public String ChannelName { get; set; }
        public Boolean IsPersistent { get; set; }
        public Int32 Capacity { get; set; }
        public Guid[] Members { get; set; }
    }
}
