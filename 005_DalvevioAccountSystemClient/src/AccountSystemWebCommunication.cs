/*
 * Sends account-system requests and shapes their payloads: each public method fills a small
 * argument object, posts it to a relative endpoint through the inherited REST client, then passes
 * the reply through the inherited result extractor. The application key held by the base class is
 * copied into every argument object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using JsonFx.Json;

namespace Dalvevio.AccountSystem.Client
{
	internal sealed class AccountSystemWebCommunication : AccountSystemWebCommunicationBase, IAccountSystemWebCommunication
	{
		public AccountSystemWebCommunication(Guid appKey, IAsyncTypedRestClient restClient, IServerResultExtractor serverResultExtractor)
			: base(appKey, restClient, serverResultExtractor)
		{
		}
		
		/// <summary>
		/// Builds the argument object from the application key and the three parameters, posts it,
		/// and returns the promise produced by Peel.
		/// </summary>
		public IPromise<SetPlayerInfoResult> SetPlayerInfoForIdentity(Guid identityHash, string gameName, Dictionary<string, string> playerInfo)
		{
			return ServerResultExtractor.Peel(RestClient.Post<SetPlayerInfoForIdentityArgsImpl, SetPlayerInfoResult>(new Uri("Accounts/PlayerActivity/SetPlayerInfo", UriKind.Relative), new SetPlayerInfoForIdentityArgsImpl { AppKey = AppKey, IdentityHash = identityHash, GameName = gameName, PlayerInfo = playerInfo }));
		}

		public IPromise<Nothing> Heartbeat(Guid sessionHash)
		{
			// The heartbeat reply body is discarded after Peel; only success or failure reaches
			// the caller, as Nothing.
			return ServerResultExtractor.Peel(RestClient.Post<HeartbeatArgs, AResult>(new Uri("Accounts/Sessions/Heartbeat", UriKind.Relative), new HeartbeatArgs { AppKey = AppKey, SessionHash = sessionHash }))
				.ForwardTo(x => new Nothing());
		}

		/// <summary>
		/// Holds the values sent as the body of the set-player-info post.
		/// </summary>
		[DataOnlyObject]
		internal sealed class SetPlayerInfoForIdentityArgsImpl
		{
			public Guid AppKey
			{
				get;
				set;
			}
			public Guid IdentityHash
			{
				get;
				set;
			}
			public string GameName
			{
				get;
				set;
			}
			public Dictionary<string, string> PlayerInfo
			{
				get;
				set;
			}

			
		}

		/// <summary>
		/// Argument shape for a session query; IsActive is nullable, so it may carry true, false or
		/// no value.
		/// </summary>
		[DataOnlyObject]
		internal sealed class GetSessionsArgsImpl
		{
			public Guid AppKey
			{
				get;
				set;
			}
			public Guid IdentityHash
			{
				get;
				set;
			}
			public bool? IsActive
			{
				get;
				set;
			}

			
		}

		/// <summary>
		/// Argument shape for the heartbeat post, pairing the application key with one session
		/// hash.
		/// </summary>
		[DataOnlyObject]
		internal sealed class HeartbeatArgs
		{
			public Guid AppKey
			{
				get;
				set;
			}
			public Guid SessionHash
			{
				get;
				set;
			}

			
		}
	}
}
