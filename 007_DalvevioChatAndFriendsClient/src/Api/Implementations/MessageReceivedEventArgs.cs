/*
 * Carries a received TextMessage to event handlers as standard EventArgs.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations {
    [DataOnlyObject]
    public sealed class MessageReceivedEventArgs : EventArgs {
        public MessageReceivedEventArgs(TextMessage message) {
            Message = message;
        }

        /// <summary>
        /// Private setter: only the constructor assigns the message.
        /// </summary>
        public TextMessage Message { get; private set; }
    }
}
