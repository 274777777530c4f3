/*
 * Holds one text message's channel, sender and recipient ids, text and three separate timestamps
 * as plain settable properties, so a serializer or caller can fill it field by field.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class TextMessage : Message
    {
        public string ChannelId { get; set; }

        public Guid FromUserId { get; set; }

        public Guid ToUserId { get; set; }

        public string Text { get; set; }

        public DateTime SenderLocalTime { get; set; }

        public DateTime SenderUtcTime { get; set; }

        public DateTime ServerTimestamp { get; set; }

        public TextMessage()
        {
        }

        /// <summary>
        /// Sets only Text; the ids stay Guid.Empty and the three timestamps stay default(DateTime)
        /// until assigned.
        /// </summary>
        public TextMessage(string text)
        {
            Text = text;
        }
    }
}
