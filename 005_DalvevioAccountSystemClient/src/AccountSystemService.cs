/*
 * Offers the account operations that need no open session. Most of them pass straight through to
 * the web communication object in the shared StaticContext, and a few reshape the result for the
 * interface. Login and restore calls wait for the server reply, then turn the returned or given
 * session hash into a session object through CreateSession. Display name lookups go to the display
 * name cache. Player info calls add the configured game name and split the server's per-player
 * results into successes and errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.AccountSystem.Client.DTOs;
using Dalvevio.AccountSystem.Client.PromiseCaches;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class AccountSystemService : IAccountSystemService
    {
        /// <summary>
        /// All dependencies come from this context, including the web communication, the caches,
        /// the session factory and the game name.
        /// </summary>
        internal StaticContext StaticContext {get;private set;}

        public string GameName
        {
            get { return StaticContext.GameName;}
        }

        internal AccountSystemService(StaticContext staticContext)
        {
            StaticContext = staticContext;
        }

        public IPromise<IAccountSystemSession> LoginWithFacebook(string oAuthToken)
        {
            return StaticContext.AccountSystemWebCommunication.LoginWithFacebook(oAuthToken).ForwardTo(new Promise<IAccountSystemSession>(false), p => 
                CreateSession(p.SessionHash));
        }

        /// <summary>
        /// The heartbeat reply itself is thrown away. Its only job is to check the hash with the
        /// server, and the session is then built from the hash the caller passed in.
        /// </summary>
        public IPromise<IAccountSystemSession> RestoreSession(Guid sessionHash)
        {
            return StaticContext.AccountSystemWebCommunication.Heartbeat(sessionHash).ForwardTo(new Promise<IAccountSystemSession>(false),p=>
                CreateSession(sessionHash));
        }

        public IPromise<string> GetDisplayName(Guid identityHash)
        {
            return StaticContext.DisplayNameCache.GetDisplayName(identityHash);
        }

        public IPromise<Guid> GetIdentityForSession(Guid sessionHash)
        {
            return StaticContext.AccountSystemWebCommunication.GetIdentityForSession(sessionHash).ForwardTo(new Promise<Guid>(false), p => 
                p.IdentityHash);
        }

        public IPromise<DalvevioRegisterResult> RegisterCredentials(string email, string password, string tag)
        {
            return StaticContext.AccountSystemWebCommunication.RegisterCredentials(email, password, tag);
        }

        public IPromise<IAccountSystemSession> LoginWithCredentials(string email, string password)
        {
            return StaticContext.AccountSystemWebCommunication.LoginWithCredentials(email, password).ForwardTo(new Promise<IAccountSystemSession>(), p =>
                CreateSession(p.SessionHash));
        }

        public IPromise<IAccountSystemSession> LoginWithSteam(string authenticationTicket, string tag)
        {
            return StaticContext.AccountSystemWebCommunication.LoginWithSteam(authenticationTicket, tag).ForwardTo(new Promise<IAccountSystemSession>(), p=>
                CreateSession(p.SessionHash));
        }

        public IPromise<IAccountSystemSession> LoginWithMobile(IDeviceIdentifier deviceIdentifier)
        {
            return StaticContext.AccountSystemWebCommunication.LoginWithMobile(deviceIdentifier.Platform, deviceIdentifier.DeviceId, deviceIdentifier.DeviceToken).ForwardTo(new Promise<IAccountSystemSession>(), p=>
                CreateSession(p.SessionHash));
        }

        /// <summary>
        /// This makes no request; it only asks the session factory to wrap the hash, so the hash is
        /// not checked here.
        /// </summary>
        public IAccountSystemSession CreateSession(Guid sessionHash)
        {
            return StaticContext.SessionFactory.Create(sessionHash);
        }

        public IPromise<DisplayNameCacheResult> CacheMultipleDisplayNames(IEnumerable<Guid> accountIds)
        {
            return StaticContext.DisplayNameCache.CacheMultipleDisplayNames(accountIds);
        }

        public IPromise<Guid> GenerateAppKey(string name)
        {
            // The key is valid from one day before the local current time to 1000 days after it.
            // For example, a call made at noon on day 0 asks for a window from noon of day -1 to
            // noon of day 1000.
            return StaticContext.AccountSystemWebCommunication.GenerateAppKey(name, DateTime.Now.Add(TimeSpan.FromDays(-1)), DateTime.Now.Add(TimeSpan.FromDays(1000)), 2);
        }

        public IPromise<Nothing> TerminateSession(Guid identityHash)
        {
            return StaticContext.AccountSystemWebCommunication.Terminate(identityHash);
        }

        public IPromise<MultiplePlayerInfos> GetPlayerInfo(IEnumerable<Guid> identityHashes, params string[] keys)
        {
            // The IDs and keys are copied into an array and a list before the call. With no keys
            // passed, an empty list is sent.
            var promise = StaticContext.AccountSystemWebCommunication.GetPlayerInfo(identityHashes.ToArray(),StaticContext.GameName,keys.ToList());
            return promise.ForwardTo(TransformPlayerInfos);
        }

        public IPromise<MultiplePlayerInfos> SearchByPlayer(string searchString, params string[] keys)
        {
            return StaticContext.AccountSystemWebCommunication.SearchByPlayer(searchString,StaticContext.GameName,keys.ToList()).ForwardTo(TransformPlayerInfos);
        }

        public IPromise<CliffChipsResult> ChangeBalance(Guid playerIdentityHash, int newBalance, string refInfo)
        {
            return StaticContext.AccountSystemWebCommunication.ChangeBalance(playerIdentityHash, newBalance, refInfo);
        }

        private MultiplePlayerInfos TransformPlayerInfos(GetPlayerInfoResult webResult)
        {
            // The results are walked twice, once per filter, so each entry lands in exactly one
            // list. For example, three results with one failure give two PlayerInfos and one
            // Errors entry.
            var successfulInfos = webResult.PlayerInfoResults.Where(p => p.WasSuccessful()).Select(ToSuccessfulPlayerInfo).ToList();
            var failedInfos     = webResult.PlayerInfoResults.Where(p => !p.WasSuccessful()).Select(ToErrorPlayerInfo).ToList();
            return new MultiplePlayerInfos(){ Errors=failedInfos, PlayerInfos = successfulInfos };
        }

        private PlayerInfo ToSuccessfulPlayerInfo(SinglePlayerInfoResult result)
        {
            return new PlayerInfo()
            {
                IdentityHash = result.IdentityHash,
                GameSpecificInfo = result.PlayerInfo
            };
        }

        /// <summary>
        /// The server's failure message is wrapped in an AccountSystemException and keyed by the
        /// identity it belongs to.
        /// </summary>
        private KeyValuePair<Guid, Exception> ToErrorPlayerInfo(SinglePlayerInfoResult p)
        {
            return new KeyValuePair<Guid,Exception>(p.IdentityHash, new AccountSystemException(p.Message));
        }

        public IPromise<SetPlayerInfoResult> SetPlayerInfo(Guid identityHash, Dictionary<string, string> playerInfo)
        {
            // The info is stored under this service's configured game name, so the same identity
            // can hold separate info for each game.
            return StaticContext.AccountSystemWebCommunication.SetPlayerInfoForIdentity(identityHash,StaticContext.GameName, playerInfo);
        }

        public IPromise<bool> HasForbiddenWords(string displayName)
        {
            // Only the HasForbiddenWords code maps to true; any other result code, including
            // other failures, reads as false.
            return StaticContext.AccountSystemWebCommunication.HasForbiddenWords(displayName).ForwardTo(x => x.Code == ResultCode.HasForbiddenWords);
        }
    }
}
