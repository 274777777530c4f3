/*
 * Declares the session lifecycle: connecting with a session hash, loading messages as a promise of
 * a sequence, and disconnecting.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface ISessionService
    {
        IPromise<ConnectResponse> Connect(Guid sessionHash);

        IPromise<IEnumerable<Message>> LoadMessages();

        IPromise<Nothing> Disconnect();
    }
}
