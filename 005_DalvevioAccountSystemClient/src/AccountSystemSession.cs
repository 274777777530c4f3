/*
 * Wraps one server session hash and sends each per-session request through the web communication
 * object in the static context. Each request carries the session hash, plus the game name where
 * the call needs it. All state lives in a SessionContext. The Associate methods also hand that
 * context to the store-specific purchase services they build, so PurchaseService returns whichever
 * one was associated last. Dispose logs out and then tears down the heartbeat and sequential timer
 * held in that context.
 */
using System;
using System.Collections.Generic;
using Dalvevio.AccountSystem.Client.Apple;
using Dalvevio.AccountSystem.Client.DTOs;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class AccountSystemSession : IAccountSystemSession, IDisposable
    {
        /// <summary>
        /// This same object is handed to the purchase services, so anything set on it here is
        /// visible to them too.
        /// </summary>
        internal SessionContext SessionContext {get;set;}

        public Guid SessionHash
        {
            get { return SessionContext.SessionHash; }
        }

        public IInAppPurchaseService PurchaseService
        {
            get { return SessionContext.PurchaseService; }
        }

        internal AccountSystemSession(
            IAccountSystemWebCommunication accountSystemWebCommunication,
            Guid sessionHash,
            string gameName)
        {
            // Only the game name and the web communication are set on the new static context. Any
            // other member, such as the display name cache or the logger read later by
            // SetDisplayName and AssociateWithAppStore, keeps whatever value the StaticContext
            // constructor gives it.
            SessionContext = new SessionContext()
            {
                SessionHash                   = sessionHash,
                Static                        = new StaticContext
                {
                    GameName                     = gameName,
                    AccountSystemWebCommunication
                                                 = accountSystemWebCommunication
                }
            };
        }
        internal AccountSystemSession(SessionContext sessionContext)
        {
            SessionContext = sessionContext;
        }

        public IPromise<string> SetDisplayName(string displayName)
        {
            return SessionContext.Static.AccountSystemWebCommunication.SetDisplayName(SessionHash, SessionContext.Static.GameName, displayName).ForwardTo(new Promise<string>(false), ExtractResultFromPromise);
        }
        /// <summary>
        /// This runs on the server reply. A failed result throws an ArgumentException carrying the
        /// server message. On success, the new name is written to the static context's display name
        /// cache before it is returned, so later lookups through that cache see it.
        /// </summary>
        private string ExtractResultFromPromise(SetDisplayNameResult result)
        {
            if (!result.WasSuccessful()) throw new ArgumentException(result.Message);
 
            SessionContext.Static.DisplayNameCache.SetCacheValue(result.IdentityHash, result.CurrentDisplayName);
            
            return result.CurrentDisplayName;
        }

        public IPromise<Guid> GetIdentity()
        {
            return SessionContext.Static.AccountSystemWebCommunication.GetIdentityForSession(SessionHash).ForwardTo(new Promise<Guid>(),p => 
                p.IdentityHash);
        }

        public IPromise<LogOutResult> Logout()
        {
            return SessionContext.Static.AccountSystemWebCommunication.Logout(SessionHash);
        }

        public IPromise<GooglePurchaseResult> CommitGooglePurchase(string message, string signature)
        {
            return SessionContext.Static.AccountSystemWebCommunication.CommitGooglePurchase(SessionHash, message, signature, "", "");
        }

        public IPromise<GoogleLogCanceledPurchaseCode> LogCanceledPurchase(string productId, string appId)
        {
            return SessionContext.Static.AccountSystemWebCommunication.LogCanceledPurchase(SessionHash, productId, appId, "","");
        }

        public IPromise<Nothing> InitializeSteamPurchase(string steamId, int productId)
        {
            return SessionContext.Static.AccountSystemWebCommunication.InitializeSteamPurchase(SessionHash, steamId, productId);
        }

        public IPromise<Nothing> FinalizeSteamPurchase(ulong orderId, bool authorized)
        {
            return SessionContext.Static.AccountSystemWebCommunication.FinalizeSteamPurchase(SessionHash, orderId, authorized);
        }

        public IPromise<List<ProductResult>> GetProducts(Interfaces.Platform platform)
        {
            return SessionContext.Static.AccountSystemWebCommunication.GetProducts(SessionHash, SessionContext.Static.GameName, platform);
        }

        public IPromise<Nothing> FinalizeAll(string steamId)
        {
           return SessionContext.Static.AccountSystemWebCommunication.FinalizeAll(SessionHash, steamId);
        }

        public IPromise<CliffChipsResult> SpendCliffChips(int amount, string comment)
        {
            // The comment is checked before any request is made, so a null or empty comment throws
            // right here instead of through the promise. The amount is not checked.
            if (string.IsNullOrEmpty(comment)) throw new ArgumentException("Comment has to be a non-empty string!");
            return SessionContext.Static.AccountSystemWebCommunication.SpendCliffChips(SessionHash, amount, comment);
        }

        public void AssociateWithSteam(IDalvevioSteamworks steamworks)
        {
            // The Steam client is stored first so it is already on the shared context when the
            // purchase service is built from it. Calling any Associate method replaces the
            // previous purchase service.
            SessionContext.DalvevioSteamworks = steamworks;
            SessionContext.PurchaseService       = new SteamInAppPurchaseService(SessionContext);
        }

        public void AssociateWithGoogle(IGoogleIAB googleIab)
        {
            // As with Steam, the store client goes on the context before the service that reads
            // from that context is built.
            SessionContext.GoogleIab       = googleIab;
            SessionContext.PurchaseService = new GoogleInAppPurchaseService(SessionContext);
        }

        public void AssociateWithTStore(ITstoreClient tstoreClient)
        {
            SessionContext.TstoreClient = tstoreClient; 
            SessionContext.PurchaseService = new TStoreInAppPurchaseService(SessionContext);
        }

        public void AssociateWithAppStore(IStoreKitFacade storeKitFacade)
        {
            // The StoreKit wrapper is put on the context first, with handlers that log through the
            // static context's logger, before the services below are built.
            SessionContext.StoreKitWrapper = new StoreKitWrapper(
                storeKitFacade,
                                        new RequestProductDataHandler(SessionContext.Static.Logger),
                                        new PurchaseProductHandler(SessionContext.Static.Logger));

            // One internal client is shared by the transaction service and the purchase service.
            // Each of those two gets its own AppleProductListService instance.
            var internalClient = new AccountSystemInternalClient(
                SessionContext,
                new AugmentedTransactionService(
                    new AppleProductListService(SessionContext),
                    new AugmentedTransactionUtilities()));

            SessionContext.PurchaseService = new AppleInAppPurchaseService(
                SessionContext, new AppleProductListService(SessionContext), new AppleTransactionService(SessionContext,internalClient),internalClient);
        }

        public IPromise<SetPlayerInfoResult> SetPlayerInfo(Dictionary<string, string> playerInfo)
        {
            // ForwardTo with the identity function passes the server result on unchanged.
            return SessionContext.Static.AccountSystemWebCommunication.SetPlayerInfoBySessionHash(SessionContext.SessionHash, SessionContext.Static.GameName, playerInfo).ForwardTo(i => i);
        }

        public IPromise<FacebookLinkResult> LinkFacebook(string oAuthToken)
        {
            return SessionContext.Static.AccountSystemWebCommunication.LinkFacebookProvider(SessionContext.SessionHash, oAuthToken);
        }

        public IPromise<CliffChipsResult> GetBalance()
        {
            return SessionContext.Static.AccountSystemWebCommunication.GetBalanceBySessionHash(SessionContext.SessionHash);
        }

        public IPromise<Nothing> RegisterDeviceForPush(string deviceIdentifier, string deviceToken)
        {
            return SessionContext.Static.AccountSystemWebCommunication.RegisterDeviceForPush(SessionContext.SessionHash, deviceIdentifier, deviceToken);
        }
        
        public IPromise<string> GenerateLinkingToken()
        {
            return SessionContext.Static.AccountSystemWebCommunication.GenerateLinkingToken(SessionContext.SessionHash);
        }

        public IPromise<Nothing> RelinkWithToken(string token)
        {
            return SessionContext.Static.AccountSystemWebCommunication.RelinkWithToken(SessionContext.SessionHash, token);
        }

        public void Dispose()
        {
            // Logout is started but not awaited, so the heartbeat and timer are torn down without
            // waiting for the server's reply.
            Logout();

            if(SessionContext.Heart != null)
            {
                SessionContext.Heart.Dispose();
                // The heart and timer references are cleared after disposal, so a repeated Dispose
                // skips them, although it still calls Logout again.
                SessionContext.Heart = null;
            }

            if(SessionContext.SequentialTimer != null)
            {
                SessionContext.SequentialTimer.Dispose();
                SessionContext.SequentialTimer = null;
            }
        }
        
        public void DisableHeartbeat()
        {
           // Heart must be set before this is called. Unlike Dispose, this has no null check and
           // keeps the reference afterwards.
           SessionContext.Heart.Dispose();
        }
    }
}
