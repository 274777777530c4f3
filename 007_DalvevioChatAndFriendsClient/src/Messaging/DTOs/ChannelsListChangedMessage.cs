/*
 * Message naming a channel and the kind of change made to the channel list.
 */
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class ChannelsListChangedMessage : Message
    {
        public string ChannelName { get; set; }
        public NotifyCollectionChangedAction Action { get; set; }
    }
}
