/*
 * Declares reconnection handling: disconnect and reconnect callbacks, an asynchronous channel
 * rejoin, and checks that classify exceptions and request URIs.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
    internal interface IReconnectionManager
    {
        void OnDisconnected();
        void OnReconnected();
        IPromise<Nothing> RejoinChannels();
        bool IsConnectivityException(Exception exception);
        bool IsConnectRequest(Uri uri);
    }
}
