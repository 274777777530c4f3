/*
 * Declares what a logged-in user can do through one session hash: identity and display-name
 * changes, player info, logout, Facebook linking, balance queries and spending, push registration
 * and token-based relinking. Store integrations are attached by handing in a Steam, Google, App
 * Store or TStore client through the AssociateWith methods. After that, PurchaseService is the
 * intended path for purchases, and the older direct purchase calls are marked obsolete and point
 * there. Through IDisposable, disposing the session is part of its contract.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.AccountSystem.Client
{
    /// <summary>
    /// An interface containing the service methods available to a successfully logged in user.
    /// </summary>
	[PublicAPI]
	public interface IAccountSystemSession : IDisposable
	{
        IInAppPurchaseService PurchaseService { get; }

	    /// <summary>
	    /// Identifies this session to the server; GetIdentity resolves the player identity
	    /// asynchronously.
	    /// </summary>
	    Guid SessionHash { get; }
        IPromise<Guid> GetIdentity();

        IPromise<string> SetDisplayName(string displayName);
        IPromise<SetPlayerInfoResult> SetPlayerInfo(Dictionary<string, string> playerInfo);

        /// <summary>
        /// Log out the user and terminate the session on the server.
        /// This session should no longer be considered valid.
        ///</summary>
        IPromise<LogOutResult> Logout();

        IPromise<FacebookLinkResult> LinkFacebook(string oAuthToken);

        void AssociateWithSteam(IDalvevioSteamworks steamworks);

        /// <summary>
        /// These obsolete members remain callable; their messages direct callers to
        /// AssociateWithSteam, AssociateWithGoogle and PurchaseService instead.
        /// </summary>
        [Obsolete("Don't use this methods directly. Use AssociateWithSteam and PurchaseService.Purchase instead. Will be removed after July 1st, 2014")]
        IPromise<Nothing> FinalizeSteamPurchase(ulong orderId, bool authorized);

        [Obsolete("Don't use this methods directly. Use AssociateWithSteam and PurchaseService.FinalizeAll instead. Will be removed after July 1st, 2014")]
        IPromise<Nothing> FinalizeAll(string steamId);

        [Obsolete("Don't use this methods directly. Use AssociateWithGoogle and PurchaseService.Purchase instead. Will be removed after July 1st, 2014")]
        IPromise<GooglePurchaseResult> CommitGooglePurchase(string message, string signature);

        [Obsolete("Don't use this methods directly. Use AssociateWithGoogle and PurchaseService.Purchase instead. Will be removed after July 1st, 2014")]
        IPromise<GoogleLogCanceledPurchaseCode> LogCanceledPurchase(string productId, string appId);

        void AssociateWithGoogle(IGoogleIAB googleIab);

        void AssociateWithAppStore(IStoreKitFacade storeKitFacade);

        void AssociateWithTStore(ITstoreClient tstoreClient);

        IPromise<CliffChipsResult> GetBalance();

        IPromise<CliffChipsResult> SpendCliffChips(int amount, string comment);

        IPromise<Nothing> RegisterDeviceForPush(string deviceIdentifier, string deviceToken);

        [Obsolete("Use PurchaseService.GetProductList instead. Will be removed after July 1st, 2014")]
        IPromise<List<ProductResult>> GetProducts(Interfaces.Platform platform);

        [Obsolete("Don't use this methods directly. Use AssociateWithSteam and PurchaseService.Purchase instead. Will be removed after July 1st, 2014")]
        IPromise<Nothing> InitializeSteamPurchase(string steamId, int productId);

        IPromise<string> GenerateLinkingToken();

        IPromise<Nothing> RelinkWithToken(string token);
        void DisableHeartbeat();
    }
}
