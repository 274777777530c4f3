/*
 * Group data change; GroupDataCachingService.OnChange removes Key on Deleted, and on Added or
 * Changed deserializes Value from its string form.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupDataChangedMessage : Message
    {
        public GroupDataChangedAction Action { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public GroupData Group { get; set; }
    }
}
