using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using System.Linq;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// A chat user found by account id; property changes are delivered through a callback rather
    /// than a standard notification event.
    /// </summary>
    public interface IUser : IAotCompatibleNotifyPropertyChanged<IUser>
    {
        Guid AccountId { get; }
        bool IsOnline { get; }
        /// <summary>
        /// The promise resolves with the same person as a friend once the server accepts the
        /// request.
        /// </summary>
        IPromise<IFriend> MakeFriend();

        /// <summary>
        /// Sends private message to the user.
        /// </summary>
        /// <param name="message">the message to send.</param>
        [UsedImplicitly("In future")]
        void Whisper(string message);

        /// <summary>
        /// Subscribes for whisper message from the user.
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        [UsedImplicitly("In future")]
        IDisposable SubscribeForWhisper(Action<TextMessage> handler);
    }
}
