/*
 * Message holding a group's data and the kind of change made to the groups list.
 */
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupsListChangedMessage : Message
    {
        public GroupData GroupData { get; set; }
        public NotifyCollectionChangedAction Action { get; set; }
    }
}
