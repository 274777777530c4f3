using System;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// Represents a channel that can be subscribed and that messages can be sent through.
    /// </summary>
    public interface IChannel : IDisposable
    {
        /// <summary>
        /// Alerts when a new messages is received on the channel
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Gets the description of the channel containing its name and the current list of participants.
        /// </summary>
        IChannelDescription Description { get; }

        /// <summary>
        /// Sends a message to the channel.
        /// </summary>
        IPromise<Nothing> SendMessage(string message);

        /// <summary>
        /// Sends a request to leave the channel
        /// </summary>
        IPromise<Nothing> Leave();
    }
}
