using System;
using System.Net;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// Represents a generic service container that provides the ability to create all operations supported by the Chat And Friends server.
    /// </summary>
    public interface IChatAndFriendsService
    {
        /// <summary>
        /// Creates a new session or reconnects to the last one.
        /// </summary>
        /// <param name="sessionHash">A session hash.</param>
        /// <returns>A session.</returns>
        IPromise<ISession> Connect(Guid sessionHash);

        /// <summary>
        /// Subscribe for web errors of requests which are sent from the chat&friends client.
        /// </summary>
        /// <param name="onException">Callback called on every failed request</param>
        /// <returns></returns>
        IDisposable SubscribeForErrors(Action<WebException> onException);
    }
}
