/*
 * Dispatched message carrying the id of a channel whose participant changed.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    [Draft]
    public sealed class ChannelParticipantChangedMessage : Message
    {
        public string ChannelId { get; set; }
    }
}
