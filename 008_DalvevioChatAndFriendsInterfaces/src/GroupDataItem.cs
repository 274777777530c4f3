/*
 * One key and value pair of group data, as listed in InvitationData.GroupData.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class GroupDataItem
    {
        public String Key { get; set; }
        public String Value { get; set; }
    }
}
