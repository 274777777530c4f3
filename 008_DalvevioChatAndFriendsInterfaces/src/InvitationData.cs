/*
 * Full description of an invitation: its id, the inviting user, the target group, when it was
 * sent, and the group's key and value data items.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class InvitationData
    {
        public Int32 Id { get; set; }
        public UserData Inviter { get; set; }
        public GroupData Group { get; set; }
        public DateTime InvitationTime { get; set; }
        public List<GroupDataItem> GroupData { get; set; }
    }
}
