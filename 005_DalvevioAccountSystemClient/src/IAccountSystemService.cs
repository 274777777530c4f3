/*
 * Declares the promise-based entry point to the account system: registering, and logging in by
 * email, Steam ticket, mobile device or Facebook token. It also covers restoring sessions and
 * looking up or changing identity data, display names, player info and balances. Login and restore
 * calls yield an IAccountSystemSession, which carries the per-user operations, while CreateSession
 * returns one directly from a known session hash.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.AccountSystem.Client.DTOs;
using Dalvevio.AccountSystem.Client.PromiseCaches;

namespace Dalvevio.AccountSystem.Client
{
    /// <summary>
    /// A service facade interface for consuming the Dalvevio Player Account System.
    /// This service implementation should be Thread-Safe.
    /// </summary>
	[PublicAPI]
	public interface IAccountSystemService
	{
        #region Primary Interface
		IPromise<DalvevioRegisterResult> RegisterCredentials(string email, string password, string tag);
        IPromise<IAccountSystemSession> LoginWithCredentials(string email, string password);
	    IPromise<IAccountSystemSession> LoginWithSteam(string authenticationTicket, string tag);
	    IPromise<IAccountSystemSession> LoginWithMobile(IDeviceIdentifier deviceIdentifier);
	    IPromise<IAccountSystemSession> LoginWithFacebook(string oAuthToken);

		/// <summary>
		/// Unlike CreateSession, this returns the session through a promise.
		/// </summary>
		IPromise<IAccountSystemSession> RestoreSession(Guid sessionHash);

        IPromise<string> GetDisplayName(Guid identityHash);
        IPromise<Guid> GetIdentityForSession(Guid sessionHash);
		IPromise<DisplayNameCacheResult> CacheMultipleDisplayNames(IEnumerable<Guid> identityHashes);

        IPromise<Guid> GenerateAppKey(string name);
        IPromise<Nothing> TerminateSession(Guid identityHash);

	    /// <summary>
	    /// keys is a params array, so callers may list zero or more keys after the hashes.
	    /// </summary>
	    IPromise<MultiplePlayerInfos> GetPlayerInfo(IEnumerable<Guid> identityHashes, params string[] keys);
	    IPromise<MultiplePlayerInfos> SearchByPlayer(string searchString, params string[] keys);
		IPromise<SetPlayerInfoResult> SetPlayerInfo(Guid identityHash, Dictionary<string, string> playerInfo);

	    IPromise<CliffChipsResult> ChangeBalance(Guid playerIdentityHash, int newBalance, string refInfo);

	    #endregion

        IAccountSystemSession CreateSession(Guid sessionHash);
        IPromise<bool> HasForbiddenWords(string displayName);
	}
}
