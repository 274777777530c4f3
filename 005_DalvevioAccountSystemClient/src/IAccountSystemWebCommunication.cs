/*
 * Adds two session-level calls to the base web-communication contract: setting player info for an
 * identity within a named game, and a session heartbeat.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.AccountSystem.Interfaces.DTOs;

namespace Dalvevio.AccountSystem.Client
{
	public interface IAccountSystemWebCommunication : IAccountSystemWebCommunicationBase
    {
        IPromise<SetPlayerInfoResult> SetPlayerInfoForIdentity(Guid identityHash, string gameName, Dictionary<string, string> playerInfo);

        IPromise<Nothing> Heartbeat(Guid sessionHash);
    }
}
