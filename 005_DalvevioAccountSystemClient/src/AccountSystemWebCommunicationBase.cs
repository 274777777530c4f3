#pragma warning disable 1591

namespace Dalvevio.AccountSystem.Client
{
	using System;
	using System.Collections.Generic;

	using Dalvevio.AccountSystem.Interfaces;
	using Dalvevio.AccountSystem.Interfaces.DTOs;
	using Dalvevio.AccountSystem.Client.DTOs;
	using Dalvevio.Core.Compatibility.Annotations;
	using Dalvevio.Core.Compatibility.Networking;
	using Dalvevio.Core.Compatibility.Interfaces;
	using Dalvevio.Core.Compatibility.Promises;

	/// <summary>
	/// Marked as T4 output. Changes to the shape of any request class should be made with that in
	/// mind.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("T4", "This code is generated. Do not change it manually, unless you know what you are doing")]
	internal abstract class AccountSystemWebCommunicationBase : IAccountSystemWebCommunicationBase
	{
		
		 
		/// <summary>
		/// Set once in the constructor and copied into every request body. A wrong key here affects
		/// every endpoint at once, not just one call.
		/// </summary>
		internal Guid AppKey { get; private set; }
		
		/// <summary>
		/// All calls use Post with relative Uris, so the host each path is resolved against comes
		/// from this client, not from this class.
		/// </summary>
		internal IAsyncTypedRestClient RestClient { get; private set; }

		/// <summary>
		/// Every method's result goes through Peel. Changing how it treats server errors changes
		/// the outcome of every call here.
		/// </summary>
		internal IServerResultExtractor ServerResultExtractor { get; private set; }

		/// <summary>
		/// No argument is checked here. A null client or extractor only shows up when the first
		/// request method runs.
		/// </summary>
		protected AccountSystemWebCommunicationBase(Guid appKey, IAsyncTypedRestClient restClient, IServerResultExtractor serverResultExtractor)
		{
			AppKey = appKey;
			RestClient = restClient;
			ServerResultExtractor = serverResultExtractor;
		}
		
		
		/// <summary>
		/// The request classes are serialized by JsonFx, which uses property names as JSON keys.
		/// Renaming a property here changes the field the server receives, even though the C# still
		/// compiles.
		/// </summary>
		[DataOnlyObject]
		internal sealed class CliffChipsChangeBalanceArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
			public int NewBalance { get; set; }
			public string RefInfo { get; set; }
		}
		
		///<summary>
		///Sets the indicated identity to have the given chip balance.
		///Returns the given chip balance after the change.
		///</summary>
		public IPromise<CliffChipsResult> ChangeBalance(System.Guid identityHash, int newBalance, string refInfo)
		{
			// Sets an absolute balance rather than adding a delta, keyed by identity hash rather
			// than by session. Sending the same call twice leaves the same balance, unlike
			// SpendCliffChips.
			return ServerResultExtractor.Peel(RestClient.Post<CliffChipsChangeBalanceArgsImpl, CliffChipsResult>(new Uri("Accounts/CliffChips/ChangeBalance", UriKind.Relative), new CliffChipsChangeBalanceArgsImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
				NewBalance = newBalance, 
				RefInfo = refInfo, 
			}));
		}
		
		
		/// <summary>
		/// PriceMicros is sent as a string, so this class does no parsing or range checking.
		/// Whatever form the caller passes reaches the server unchanged.
		/// </summary>
		[DataOnlyObject]
		internal sealed class GooglePurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string Message { get; set; }
			public string Signature { get; set; }
			public string CurrencyCode { get; set; }
			public string PriceMicros { get; set; }
		}
		
		///<summary>
		///Call this method to finalize a previously initiated purchase.
		///Stage 2/2 for all purchases that were previously made on the native store.
		///This function marks the purchase as completed so that Store can return the purchased items
		///For IOS, please use FinalizeAll instead.
		///On Android platforms, the message and signature are obtained from the NAT_NE_InappPurchased unity event.
		///For currencyCode and priceMicros, please use accountSystemWebCommunication.GetProducts
		///(they are provided there, please get proper values and use in every google purchase)
		///Note: Clients must call this after each purchase OnInappPurchased event has been received.
		///If this action is not completed your purchase will be cancelled and the user will get a refund.
		///</summary>
		public IPromise<GooglePurchaseResult> CommitGooglePurchase(System.Guid sessionHash, string message, string signature, string currencyCode, string priceMicros)
		{
			// The projection-free Peel returns GooglePurchaseResult whole, so callers read the
			// outcome from the DTO itself.
			return ServerResultExtractor.Peel(RestClient.Post<GooglePurchaseArgsImpl, GooglePurchaseResult>(new Uri("Google/Purchase", UriKind.Relative), new GooglePurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				Message = message, 
				Signature = signature, 
				CurrencyCode = currencyCode, 
				PriceMicros = priceMicros, 
			}));
		}
		
		
		/// <summary>
		/// Only the session and the Steam id are sent. There is no order or product id, so the
		/// server alone decides which stored purchases this call completes.
		/// </summary>
		[DataOnlyObject]
		internal sealed class SteamFinalizeAllArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string SteamId { get; set; }
		}
		
		///<summary>
		///Fetches 'Finalized' purchases from the database and completes them on the
		///platform's server.
		///</summary>
		public IPromise<Nothing> FinalizeAll(System.Guid sessionHash, string steamId)
		{
			// The server returns a SteamPurchaseResult, but the projection drops it and yields
			// Nothing. Callers learn only whether the promise resolved or failed, not what was
			// finalized.
			return ServerResultExtractor.Peel(RestClient.Post<SteamFinalizeAllArgsImpl, SteamPurchaseResult>(new Uri("Steam/FinalizeAll", UriKind.Relative), new SteamFinalizeAllArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				SteamId = steamId, 
			}), x => new Nothing());
		}
		
		
		/// <summary>
		/// OrderId is UInt64 here, while other purchase ids in this class are int or string.
		/// Narrowing it on either side would truncate large Steam order ids.
		/// </summary>
		[DataOnlyObject]
		internal sealed class SteamFinalizePurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public UInt64 OrderId { get; set; }
			public bool Approved { get; set; }
		}
		
		///<summary>
		///Stage 2/2 for a steam purchase.
		///If approved, the order is marked as such, and can then be finalized.
		///Otherwise, the order is removed from the database.
		///The actual user experience is handled by calls into SteamWrapper
		///which returns a native UI for in app steam payments.
		///</summary>
		public IPromise<Nothing> FinalizeSteamPurchase(System.Guid sessionHash, UInt64 orderId, bool approved)
		{
			// Approved is passed straight through. The same endpoint handles both approval and
			// rejection, and the response body is discarded just as in FinalizeAll.
			return ServerResultExtractor.Peel(RestClient.Post<SteamFinalizePurchaseArgsImpl, SteamPurchaseResult>(new Uri("Steam/FinalizePurchase", UriKind.Relative), new SteamFinalizePurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				OrderId = orderId, 
				Approved = approved, 
			}), x => new Nothing());
		}
		
		
		/// <summary>
		/// ValidFrom and ValidTo go out as DateTime. How their Kind and time zone are written
		/// depends on JsonFx, and this method does not check that ValidFrom precedes ValidTo.
		/// </summary>
		[DataOnlyObject]
		internal sealed class ApplicationKeysGenerateArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string ApplicationName { get; set; }
			public System.DateTime ValidFrom { get; set; }
			public System.DateTime ValidTo { get; set; }
			public int PermissionGroupID { get; set; }
		}
		
		///<summary>
		///Asks the server for a new app key.
		///Returns the new appKey.
		///</summary>
		public IPromise<System.Guid> GenerateAppKey(string applicationName, DateTime validFrom, DateTime validTo, int permissionGroupID)
		{
			// Only the AppKey field of the result is returned. Note that this is the AppKey of the
			// response DTO, not the AppKey property of this instance.
			return ServerResultExtractor.Peel(RestClient.Post<ApplicationKeysGenerateArgsImpl, ApplicationKeysGenerateResult>(new Uri("Accounts/ApplicationKeys/Generate", UriKind.Relative), new ApplicationKeysGenerateArgsImpl
			{
				AppKey=AppKey,
				ApplicationName = applicationName, 
				ValidFrom = validFrom, 
				ValidTo = validTo, 
				PermissionGroupID = permissionGroupID, 
			}), x => x.AppKey);
		}
		
		
		[DataOnlyObject]
		internal sealed class GenerateLinkingTokenArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///Generates a token that can be used with the same identity on a different platform or device.
		///This allows clients to let users link the information from their Dalvevio game accounts and platform accounts.
		///Returns null if it fails to generate a token.
		///</summary>
		public IPromise<string> GenerateLinkingToken(System.Guid sessionHash)
		{
			// The projection returns x.Token directly, so a null token in the result reaches the
			// caller as a null string rather than as a rejected promise.
			return ServerResultExtractor.Peel(RestClient.Post<GenerateLinkingTokenArgsImpl, GenerateLinkingTokenResult>(new Uri("Accounts/GenerateLinkingToken", UriKind.Relative), new GenerateLinkingTokenArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}), x => x.Token);
		}
		
		
		/// <summary>
		/// This and GetBalanceArgsBySessionHashImpl post to the same path. Each class has exactly
		/// one hash property, so the body holds either IdentityHash or SessionHash, never both; the
		/// server tells the two lookups apart by which field is present.
		/// </summary>
		[DataOnlyObject]
		internal sealed class GetBalanceArgsByIdentityHashImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
		}
		
		///<summary>
		///Returns the cliff chip balance for the given identity.
		///</summary>
		public IPromise<CliffChipsResult> GetBalanceByIdentityHash(System.Guid identityHash)
		{
			// The identity-hash form needs no session. Any holder of this app key who knows the
			// identity hash can read the balance.
			return ServerResultExtractor.Peel(RestClient.Post<GetBalanceArgsByIdentityHashImpl, CliffChipsResult>(new Uri("Accounts/CliffChips/GetBalance", UriKind.Relative), new GetBalanceArgsByIdentityHashImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetBalanceArgsBySessionHashImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///Returns the cliff chip balance for the given session.
		///</summary>
		public IPromise<CliffChipsResult> GetBalanceBySessionHash(System.Guid sessionHash)
		{
			// Same path as GetBalanceByIdentityHash, differing only in the request class posted.
			return ServerResultExtractor.Peel(RestClient.Post<GetBalanceArgsBySessionHashImpl, CliffChipsResult>(new Uri("Accounts/CliffChips/GetBalance", UriKind.Relative), new GetBalanceArgsBySessionHashImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetDisplayNameArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
			public string GameName { get; set; }
		}
		
		///<summary>
		///Returns the display name for the given identity. If none is set, returns null.
		///</summary>
		public IPromise<GetDisplayNameResult> GetDisplayName(System.Guid identityHash, string gameName)
		{
			// A missing display name is reported inside GetDisplayNameResult, not as a failed
			// promise, so callers must check the result for null.
			return ServerResultExtractor.Peel(RestClient.Post<GetDisplayNameArgsImpl, GetDisplayNameResult>(new Uri("Accounts/PlayerActivity/GetDisplayName", UriKind.Relative), new GetDisplayNameArgsImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
				GameName = gameName, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetIdentityForSessionArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///Returns the identity object for the session referenced by the given hash.
		///</summary>
		public IPromise<GetIdentityForSessionResult> GetIdentityForSession(System.Guid sessionHash)
		{
			// The path name differs from the method name. Renaming either one leaves the other
			// unchanged.
			return ServerResultExtractor.Peel(RestClient.Post<GetIdentityForSessionArgsImpl, GetIdentityForSessionResult>(new Uri("Accounts/GetAccountForHash", UriKind.Relative), new GetIdentityForSessionArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetMultipleDisplayNamesArgsImpl
		{
			public System.Guid AppKey { get; set; }
			/// <summary>
			/// The array is sent as given. A null array and an empty array both serialize, and this
			/// class does not deduplicate hashes.
			/// </summary>
			public System.Guid[] IdentityHashes { get; set; }
			public string GameName { get; set; }
		}
		
		///<summary>
		///Returns an array of display names for the given identity hashes.
		///</summary>
		public IPromise<GetMultipleDisplayNamesResult> GetMultipleDisplayNames(System.Guid[] identityHashes, string gameName)
		{
			// The result keeps the server's shape. Nothing here links each name back to its
			// position in identityHashes.
			return ServerResultExtractor.Peel(RestClient.Post<GetMultipleDisplayNamesArgsImpl, GetMultipleDisplayNamesResult>(new Uri("Accounts/PlayerActivity/GetMultipleDisplayNames", UriKind.Relative), new GetMultipleDisplayNamesArgsImpl
			{
				AppKey=AppKey,
				IdentityHashes = identityHashes, 
				GameName = gameName, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetOwnedGamesArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
		}
		
		///<summary>
		///Retrieves a list of games from the Steam account(get latest information before calling)
		///linked with the currently logged in player's Dalvevio account.
		///(This has nothing to do with Dalvevio Games.) One may choose to unlock game features
		///according to the games returned in this call.
		///</summary>
		public IPromise<AppOwnershipInfo[]> GetOwnedgames(System.Guid identityHash)
		{
			// The method name uses a lowercase "g" in "games", and callers bind to it as written.
			// Only OwnedGames is returned, so a null list from the server reaches the caller as
			// null.
			return ServerResultExtractor.Peel(RestClient.Post<GetOwnedGamesArgsImpl, GetOwnedGamesResult>(new Uri("Accounts/Steam/OwnedGames", UriKind.Relative), new GetOwnedGamesArgsImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
			}), x => x.OwnedGames);
		}
		
		
		[DataOnlyObject]
		internal sealed class GetPlayerInfoArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid[] IdentityHashes { get; set; }
			public string GameName { get; set; }
			/// <summary>
			/// Keys is a List while IdentityHashes is an array; both serialize as JSON arrays. Per
			/// the summary, hashes not found on the server are left out, so the result can be
			/// shorter than the input.
			/// </summary>
			public System.Collections.Generic.List<string> Keys { get; set; }
		}
		
		///<summary>
		///Returns the player info for the identities whose hashes are provided in the collection for given keys for given game. If a hash cannot be found in the DB it is omitted from the result.
		///</summary>
		public IPromise<GetPlayerInfoResult> GetPlayerInfo(System.Guid[] identityHashes, string gameName, System.Collections.Generic.List<string> keys)
		{
			return ServerResultExtractor.Peel(RestClient.Post<GetPlayerInfoArgsImpl, GetPlayerInfoResult>(new Uri("Accounts/PlayerActivity/GetPlayerInfo", UriKind.Relative), new GetPlayerInfoArgsImpl
			{
				AppKey=AppKey,
				IdentityHashes = identityHashes, 
				GameName = gameName, 
				Keys = keys, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GetProductsArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string GameName { get; set; }
			/// <summary>
			/// Platform here is an enum value, while the mobile login sends Platform as a string.
			/// The two requests do not share a representation.
			/// </summary>
			public Platform Platform { get; set; }
		}
		
		///<summary>
		///List the products that are complementary for the current game (whose token is passed in the header);
		///calling with session hash returns also the special offer
		///</summary>
		public IPromise<List<ProductResult>> GetProducts(System.Guid sessionHash, string gameName, Platform platform)
		{
			// Only the Products list is returned. Any other fields of GetProductsResult, such as a
			// special offer, reach the caller only if they are inside that list.
			return ServerResultExtractor.Peel(RestClient.Post<GetProductsArgsImpl, GetProductsResult>(new Uri("Accounts/Products", UriKind.Relative), new GetProductsArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				GameName = gameName, 
				Platform = platform, 
			}), x => x.Products);
		}
		
		
		[DataOnlyObject]
		internal sealed class AppleGetPendingTransactionsArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///Retrieves transaction IDs that were successfully purchased but couldn't be finalized
		///due to a connection error or forced shutdown.
		///Clients should call this method and use StoreKit to finalize any remaining transactions.
		///Returns a list of string, null or empty on failure.
		///</summary>
		public IPromise<string[]> GetTransactions(System.Guid sessionHash)
		{
			// Unlike the other calls, the response type is the generic ServerResult<string[]>, and
			// Result is returned as is. Per the summary, both null and an empty array can mean
			// failure, so callers cannot tell "no pending transactions" from a failed lookup by
			// the array alone.
			return ServerResultExtractor.Peel(RestClient.Post<AppleGetPendingTransactionsArgsImpl, ServerResult<string[]>>(new Uri("Apple/GetTransactions", UriKind.Relative), new AppleGetPendingTransactionsArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}), x => x.Result);
		}
		
		
		[DataOnlyObject]
		internal sealed class HasForbiddenWordsArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string DisplayName { get; set; }
		}
		
		///<summary>
		///Checks if a given display name has forbidden words in it.
		///</summary>
		public IPromise<HasForbiddenWordsResult> HasForbiddenWords(string displayName)
		{
			// Only the display name and app key are sent, with no session or game. The check does
			// not depend on which player or game asks.
			return ServerResultExtractor.Peel(RestClient.Post<HasForbiddenWordsArgsImpl, HasForbiddenWordsResult>(new Uri("Accounts/PlayerActivity/HasForbiddenWords", UriKind.Relative), new HasForbiddenWordsArgsImpl
			{
				AppKey=AppKey,
				DisplayName = displayName, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class SteamPurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string SteamId { get; set; }
			/// <summary>
			/// ProductId is an int here but a string in GoogleLogCanceledPurchaseArgsImpl. The two
			/// stores do not share an id type.
			/// </summary>
			public int ProductId { get; set; }
		}
		
		///<summary>
		///Stage 1/2 for use with the native steam store.
		///1. InitializePurchase: create an entry in SteamPurchases DB which contains the order
		///2. Call SteamWrapper::InitiateProductPurchase (this is not executed by this web com)
		///3. Wait for closed via OnSteamOverlayUpdate
		///4. FinalizePurchase: Message steam server asking for the order to be approved.
		///</summary>
		public IPromise<Nothing> InitializeSteamPurchase(System.Guid sessionHash, string steamId, int productId)
		{
			// Stage one only records the order. The SteamPurchaseResult is discarded, so no order
			// id comes back from this call, and FinalizeSteamPurchase needs one from elsewhere.
			return ServerResultExtractor.Peel(RestClient.Post<SteamPurchaseArgsImpl, SteamPurchaseResult>(new Uri("Steam/Purchase", UriKind.Relative), new SteamPurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				SteamId = steamId, 
				ProductId = productId, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class FacebookLinkArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string Token { get; set; }
		}
		
		///<summary>
		///First creates a new Dalvevio account using the Platform identity associated with sessionHash
		///Then runs RelinkWithToken on sessionHash and the new token.
		///You may get the updated session hash as the result.
		///</summary>
		public IPromise<FacebookLinkResult> LinkFacebookProvider(System.Guid sessionHash, string token)
		{
			// Per the summary, the result may hold a new session hash. If it does, callers that
			// keep using the old sessionHash afterwards may be using a session RelinkWithToken has
			// replaced.
			return ServerResultExtractor.Peel(RestClient.Post<FacebookLinkArgsImpl, FacebookLinkResult>(new Uri("Accounts/Facebook/Link", UriKind.Relative), new FacebookLinkArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				Token = token, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class GoogleLogCanceledPurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string ProductId { get; set; }
			public string AppId { get; set; }
			public string CurrencyCode { get; set; }
			public string PriceMicros { get; set; }
		}
		
		///<summary>
		///Logs the failed and cancelled purchases in database.
		///If user can't make the proper payment, he can retry the purchase process after making the proper payment.
		///From UI, back or click to cancel;
		///Returns converted ErrorEnum type as int for "BillingResponseParser".
		///</summary>
		public IPromise<GoogleLogCanceledPurchaseCode> LogCanceledPurchase(System.Guid sessionHash, string productId, string appId, string currencyCode, string priceMicros)
		{
			// Only the Code field is returned, typed as GoogleLogCanceledPurchaseCode.
			return ServerResultExtractor.Peel(RestClient.Post<GoogleLogCanceledPurchaseArgsImpl, GoogleLogCanceledPurchaseResult>(new Uri("Google/LogCanceledPurchase", UriKind.Relative), new GoogleLogCanceledPurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				ProductId = productId, 
				AppId = appId, 
				CurrencyCode = currencyCode, 
				PriceMicros = priceMicros, 
			}), x => x.Code);
		}
		
		
		[DataOnlyObject]
		internal sealed class DalvevioAuthenticateArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string Email { get; set; }
			/// <summary>
			/// The email and password are placed in the request body as given. Nothing in this
			/// class hashes or trims them.
			/// </summary>
			public string Password { get; set; }
		}
		
		///<summary>
		///This is thef function used by mobile apps to attempt login with Dalvevio credentials. Use it to authenticate the identity on 3 rd party platforms,
		///such as Unity, Stencyl, etc. For other operations, use the session hash provided from the call to this function. If you want to use Steam to authenticate
		///and immediately link a Steam account to your Dalvevio account check out the steam session authenticate method. To just authenticate without linking, follow
		///the Authenticate function.
		///</summary>
		public IPromise<DalvevioAuthenticateResult> LoginWithCredentials(string email, string password)
		{
			return ServerResultExtractor.Peel(RestClient.Post<DalvevioAuthenticateArgsImpl, DalvevioAuthenticateResult>(new Uri("Accounts/Dalvevio/Authenticate", UriKind.Relative), new DalvevioAuthenticateArgsImpl
			{
				AppKey=AppKey,
				Email = email, 
				Password = password, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class FacebookAuthenticateArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string Token { get; set; }
		}
		
		///<summary>
		///This function authenticates a session using a facebook token. Use it if you want to use the account on 3rd party platforms.
		///Uses Login Credentials approach using Facebook Credentials.
		///In the general case, it will attempt to find a Facebook account with the given token,
		///if this fails, it will create a new Facebook account with the token.
		///This should basically always succeed so a hashCode > 0 result can be safely assumed to
		///be the SessionHashCode.
		///
		///isNew indicates the account was newly created which can be used to launch initial setup processes for the user.
		///reinstall indicates the user already has a Facebook account associated with the current device, but not the account.
		///</summary>
		public IPromise<FacebookAuthenticateResult> LoginWithFacebook(string token)
		{
			// Per the summary, this call may create an account instead of failing, so the result's
			// new-account flag is the only way to tell first logins apart.
			return ServerResultExtractor.Peel(RestClient.Post<FacebookAuthenticateArgsImpl, FacebookAuthenticateResult>(new Uri("Accounts/Facebook/Authenticate", UriKind.Relative), new FacebookAuthenticateArgsImpl
			{
				AppKey=AppKey,
				Token = token, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class AuthenticateMobileDeviceArgsImpl
		{
			public System.Guid AppKey { get; set; }
			/// <summary>
			/// Platform is a free string here, and deviceToken is sent even when null or empty. Per
			/// the summary, active apps must supply one for push to work.
			/// </summary>
			public string Platform { get; set; }
			public string DeviceId { get; set; }
			public string DeviceToken { get; set; }
		}
		
		///<summary>
		///This function authenticates a session using a mobile device identifier. Use it if you want to use the account on 3rd party platforms.
		///Uses Login Credentials approach using Mobile Device Credentials.
		///In the general case, it will attempt to find a Mobile Device account with the given devicetoken,
		///if this fails, it will create a new Mobile Device account with the token.
		///This should basically always succeed so a hashCode > 0 result can be safely assumed to
		///be the SessionHashCode.
		///
		///isNew indicates the account was newly created which can be used to launch initial setup processes for the user.
		///reinstall indicates the user already has a Device account associated with the current device, but not the account.
		///
		///Active apps provide their own device identifiers: You can use SystemInfo.deviceUniqueIdentifier or any other identifier that is accepted.
		///Active apps MUST provide a device token for push notification system.
		///Device identifier for Android: returned in the AdvertisingIdClient.Info.getId.
		///Device identifier for iOS: returned from deviceUniqueIdentifier in C++ side.
		///</summary>
		public IPromise<AuthenticateMobileDeviceResult> LoginWithMobile(string platform, string deviceId, string deviceToken)
		{
			return ServerResultExtractor.Peel(RestClient.Post<AuthenticateMobileDeviceArgsImpl, AuthenticateMobileDeviceResult>(new Uri("Accounts/MobileDevice/Authenticate", UriKind.Relative), new AuthenticateMobileDeviceArgsImpl
			{
				AppKey=AppKey,
				Platform = platform, 
				DeviceId = deviceId, 
				DeviceToken = deviceToken, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class SteamAuthenticateArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string Ticket { get; set; }
			/// <summary>
			/// Tag is sent alongside the ticket. Nothing in this class gives it any meaning beyond
			/// passing it on.
			/// </summary>
			public string Tag { get; set; }
		}
		
		///<summary>
		///This function authenticates a session using a steam authentication ticket. Use it if you want to use Steam to authenticate.
		///Uses Login Credentials approach using Steam Credentials.
		///In the general case, it will attempt to find a Steam account with the given ticket,
		///if this fails, it will create a new Steam account with the ticket.
		///This should basically always succeed so a hashCode > 0 result can be safely assumed to
		///be the SessionHashCode.
		///
		///isNew indicates the account was newly created which can be used to launch initial setup processes for the user.
		///reinstall indicates the user already has a Steam account, but not on the current device.
		///</summary>
		public IPromise<SteamAuthenticateResult> LoginWithSteam(string ticket, string tag)
		{
			return ServerResultExtractor.Peel(RestClient.Post<SteamAuthenticateArgsImpl, SteamAuthenticateResult>(new Uri("Accounts/Steam/Authenticate", UriKind.Relative), new SteamAuthenticateArgsImpl
			{
				AppKey=AppKey,
				Ticket = ticket, 
				Tag = tag, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class LogOutArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///This function logs out user by terminating the session using hash.
		///</summary>
		public IPromise<LogOutResult> Logout(System.Guid sessionHash)
		{
			// Logout takes a session hash, while Terminate takes an identity hash and goes to a
			// different path.
			return ServerResultExtractor.Peel(RestClient.Post<LogOutArgsImpl, LogOutResult>(new Uri("Accounts/Dalvevio/Logout", UriKind.Relative), new LogOutArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class AppleLogPurchaseAbruptionImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public int ProductId { get; set; }
			public string Currency { get; set; }
			/// <summary>
			/// Amount and Currency are strings, so any number format the caller uses is forwarded
			/// as is.
			/// </summary>
			public string Amount { get; set; }
			public string Country { get; set; }
			public string ErrorMessage { get; set; }
		}
		
		///<summary>
		///This method stores the abruption log to the database.
		///</summary>
		public IPromise<Nothing> LogPurchaseAbruption(System.Guid sessionHash, int productId, string currency, string amount, string country, string errorMessage)
		{
			// The plain ServerResult response is reduced to Nothing, so only success or failure of
			// the promise is visible.
			return ServerResultExtractor.Peel(RestClient.Post<AppleLogPurchaseAbruptionImpl, ServerResult>(new Uri("Apple/LogPurchaseAbruption", UriKind.Relative), new AppleLogPurchaseAbruptionImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				ProductId = productId, 
				Currency = currency, 
				Amount = amount, 
				Country = country, 
				ErrorMessage = errorMessage, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class ApplePurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string TransactionId { get; set; }
			public int ProductId { get; set; }
			public string Currency { get; set; }
			public string Amount { get; set; }
			/// <summary>
			/// Receipt, TransactionId and amount travel together in one body. A caller that passes
			/// them from different purchases will not be stopped here.
			/// </summary>
			public string Receipt { get; set; }
			public string Country { get; set; }
		}
		
		///<summary>
		///This function is used by client once the purchase is completed.
		///Call this method to finalize a previously initiated purchase.
		///Stage 2/2 for all purchases that were previously made on the native store.
		///This function marks the purchase as completed so that Store can return the purchased items
		///For IOS, please use FinalizeAll instead of this function.
		///Android platforms will use "currencyCode" and "priceMicros" from getproduct() since it's not included in the receipt.
		///Returns transactionId and completed status in the result DTO.
		///</summary>
		public IPromise<ApplePurchaseResult> Purchase(System.Guid sessionHash, string transactionId, int productId, string currency, string amount, string receipt, string country)
		{
			// The whole ApplePurchaseResult is returned, including transaction id and completed
			// status, so callers can match the response to the transaction they sent.
			return ServerResultExtractor.Peel(RestClient.Post<ApplePurchaseArgsImpl, ApplePurchaseResult>(new Uri("Apple/Purchase", UriKind.Relative), new ApplePurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				TransactionId = transactionId, 
				ProductId = productId, 
				Currency = currency, 
				Amount = amount, 
				Receipt = receipt, 
				Country = country, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class DalvevioRegisterArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string Email { get; set; }
			public string Password { get; set; }
			public string Tag { get; set; }
		}
		
		///<summary>
		///Registers a dalvevio account on the server.
		///Returns RegisterResult.Success if there are no problems in registration.
		///</summary>
		public IPromise<DalvevioRegisterResult> RegisterCredentials(string email, string password, string tag)
		{
			// Per the summary, registration outcome is reported in DalvevioRegisterResult, so a
			// non-success registration can still resolve the promise.
			return ServerResultExtractor.Peel(RestClient.Post<DalvevioRegisterArgsImpl, DalvevioRegisterResult>(new Uri("Accounts/Dalvevio/Register", UriKind.Relative), new DalvevioRegisterArgsImpl
			{
				AppKey=AppKey,
				Email = email, 
				Password = password, 
				Tag = tag, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class RegisterDeviceArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string DeviceIdentifier { get; set; }
			public string DeviceToken { get; set; }
		}
		
		///<summary>
		///This method allows all devices to register/(re-register) to be able to receive notifications from the push notifications server.
		///Device identifier will be retrieved from the StateInformation in the server
		///Device token will be retrieved using SystemInfo.deviceUniqueIdentifier in C++ side as parameter.
		///</summary>
		public IPromise<Nothing> RegisterDeviceForPush(System.Guid sessionHash, string deviceIdentifier, string deviceToken)
		{
			// PushNotificationsRegisterResult is discarded. Repeated calls for the same device
			// produce no visible difference at this layer.
			return ServerResultExtractor.Peel(RestClient.Post<RegisterDeviceArgsImpl, PushNotificationsRegisterResult>(new Uri("PushNotifications/Register", UriKind.Relative), new RegisterDeviceArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				DeviceIdentifier = deviceIdentifier, 
				DeviceToken = deviceToken, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class RelinkWithTokenArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string Token { get; set; }
		}
		
		///<summary>
		///This method will invalidate all old Dalvevio Hashtags for the identity that the sessionHash
		///references and will return the number of old hashtags invalidated.
		///
		///After this function returns, the old session hash is no longer valid, and the new session hash gotten from the GenerateLinkingToken
		///is ready to be used.
		///
		///This function will be used when  platform identity hash (Facebook or Steam etc) account information is added/merged into a Dalvevio identity/account.
		///In this case:
		///
		///1) LinkFacebookProvider(session, FBtoken) or LinkFacebookProvider(session, SteamTicket) is called first.
		///In this method FBtoken or SteamTicket is turned into an identity hash respectively from the hashes table in the server side
		///and then the new account is created using the identity hash received. Also, "RecordType" is set to "DalvevioLinkedIdentity" so that
		///merged Dalvevio account is excluded from reporting activities.
		///
		///Then session hash and the token that is returned from client is used in RelinkWithToken to merge the Facebook account information into a linked
		///Dalvevio Account.
		///</summary>
		public IPromise<Nothing> RelinkWithToken(System.Guid sessionHash, string token)
		{
			// The RelinkWithTokenResult, which per the summary carries a count, is thrown away.
			// Callers get Nothing and must not keep using the old sessionHash after success.
			return ServerResultExtractor.Peel(RestClient.Post<RelinkWithTokenArgsImpl, RelinkWithTokenResult>(new Uri("Accounts/RelinkWithToken", UriKind.Relative), new RelinkWithTokenArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				Token = token, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class SearchByPlayerArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public string SearchString { get; set; }
			public string GameName { get; set; }
			/// <summary>
			/// Keys selects which player info fields come back for each match. The search string is
			/// sent unchanged.
			/// </summary>
			public System.Collections.Generic.List<string> Keys { get; set; }
		}
		
		///<summary>
		///Finds a set of players that matches the given search string, returns their PlayerInfo's for the given keys for given game. You can different kind of custom keys specified by clients.
		///</summary>
		public IPromise<GetPlayerInfoResult> SearchByPlayer(string searchString, string gameName, System.Collections.Generic.List<string> keys)
		{
			return ServerResultExtractor.Peel(RestClient.Post<SearchByPlayerArgsImpl, GetPlayerInfoResult>(new Uri("Accounts/PlayerActivity/SearchByPlayer", UriKind.Relative), new SearchByPlayerArgsImpl
			{
				AppKey=AppKey,
				SearchString = searchString, 
				GameName = gameName, 
				Keys = keys, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class SetDisplayNameArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string GameName { get; set; }
			public string DisplayName { get; set; }
		}
		
		///<summary>
		///Sets the display name for the given identified by session hash for the game
		///</summary>
		public IPromise<SetDisplayNameResult> SetDisplayName(System.Guid sessionHash, string gameName, string displayName)
		{
			// The result is returned whole so callers can see whether the name was accepted.
			return ServerResultExtractor.Peel(RestClient.Post<SetDisplayNameArgsImpl, SetDisplayNameResult>(new Uri("Accounts/PlayerActivity/SetDisplayName", UriKind.Relative), new SetDisplayNameArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				GameName = gameName, 
				DisplayName = displayName, 
			}));
		}
		
		
		/// <summary>
		/// This and SetPlayerInfoArgsBySessionHashImpl post to the same path and differ only in
		/// which hash property exists. The server picks the lookup by the field present.
		/// </summary>
		[DataOnlyObject]
		internal sealed class SetPlayerInfoArgsByIdentityHashImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
			public string GameName { get; set; }
			/// <summary>
			/// The dictionary is sent as given. A null or empty dictionary still produces a
			/// request.
			/// </summary>
			public System.Collections.Generic.Dictionary<string, string> PlayerInfo { get; set; }
		}
		
		///<summary>
		///Sets the player info for the given game., server will update the server with the values not the keys, it will reject any update request if the key does not exist otherwise.
		///</summary>
		public IPromise<SetPlayerInfoResult> SetPlayerInfoByIdentityHash(System.Guid identityHash, string gameName, System.Collections.Generic.Dictionary<string, string> playerInfo)
		{
			// The identity-hash form needs no session, so it can write another player's info with
			// only the app key. Per the summary, unknown keys are rejected.
			return ServerResultExtractor.Peel(RestClient.Post<SetPlayerInfoArgsByIdentityHashImpl, SetPlayerInfoResult>(new Uri("Accounts/PlayerActivity/SetPlayerInfo", UriKind.Relative), new SetPlayerInfoArgsByIdentityHashImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
				GameName = gameName, 
				PlayerInfo = playerInfo, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class SetPlayerInfoArgsBySessionHashImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string GameName { get; set; }
			public System.Collections.Generic.Dictionary<string, string> PlayerInfo { get; set; }
		}
		
		///<summary>
		///Sets the player info for the game he's playing and created the key if it doesn't exist nor adds the yet to database
		///</summary>
		public IPromise<SetPlayerInfoResult> SetPlayerInfoBySessionHash(System.Guid sessionHash, string gameName, System.Collections.Generic.Dictionary<string, string> playerInfo)
		{
			// Per the summary, the session form behaves differently for unknown keys than the
			// identity-hash form, even though both reach the same path.
			return ServerResultExtractor.Peel(RestClient.Post<SetPlayerInfoArgsBySessionHashImpl, SetPlayerInfoResult>(new Uri("Accounts/PlayerActivity/SetPlayerInfo", UriKind.Relative), new SetPlayerInfoArgsBySessionHashImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				GameName = gameName, 
				PlayerInfo = playerInfo, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class CliffChipsArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			/// <summary>
			/// Amount is an int and is not checked here. Zero or negative values go to the server
			/// unchanged.
			/// </summary>
			public int Amount { get; set; }
			public string RefInfo { get; set; }
		}
		
		///<summary>
		///Spend cliff chips on behalf of the identity indicated by the given session.
		///Return the balance after the spend went through.
		///</summary>
		public IPromise<CliffChipsResult> SpendCliffChips(System.Guid sessionHash, int amount, string refInfo)
		{
			// Unlike ChangeBalance, this applies a delta, so a repeated call spends twice. The
			// returned CliffChipsResult carries the balance after the spend.
			return ServerResultExtractor.Peel(RestClient.Post<CliffChipsArgsImpl, CliffChipsResult>(new Uri("Accounts/CliffChips/Spend", UriKind.Relative), new CliffChipsArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				Amount = amount, 
				RefInfo = refInfo, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class TerminateSessionArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid IdentityHash { get; set; }
		}
		
		///<summary>
		///Terminate the session of the indicated identity.
		///</summary>
		public IPromise<Nothing> Terminate(System.Guid identityHash)
		{
			// Posts with AResult as the response type and discards it. The identity hash selects
			// whose session ends, with no session of the caller required.
			return ServerResultExtractor.Peel(RestClient.Post<TerminateSessionArgsImpl, AResult>(new Uri("Accounts/Sessions/Terminate", UriKind.Relative), new TerminateSessionArgsImpl
			{
				AppKey=AppKey,
				IdentityHash = identityHash, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class TStoreCancelPurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			/// <summary>
			/// TransactionId is an int here and in TStorePurchaseArgsImpl, while
			/// TStoreTransactionId is a string. The two ids are separate values.
			/// </summary>
			public int TransactionId { get; set; }
			public string Message { get; set; }
		}
		
		///<summary>
		///Use this to cancel the last unfinished purchase.
		///This may interfere with future attempts at purchases of some kind
		///and must never be called when a purchase activity has been initiated.
		///Message can be used to provide some extra information regarding the cancellation if desired.
		///</summary>
		public IPromise<TStorePurchaseResult> TStoreCancelPurchase(System.Guid sessionHash, int transactionId, string message)
		{
			// Per the summary, this must not run while a purchase is under way. Nothing here
			// prevents it.
			return ServerResultExtractor.Peel(RestClient.Post<TStoreCancelPurchaseArgsImpl, TStorePurchaseResult>(new Uri("TStore/CancelPurchase", UriKind.Relative), new TStoreCancelPurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				TransactionId = transactionId, 
				Message = message, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class TStoreFinalizeAllArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
		}
		
		///<summary>
		///This method is used by the clients to replay all the purchases that are not finalized for some reasons. IOS only.
		///For example if "Finalize" method call is not run for any reason then call this method from UI on purpose. ***NECESSARY*** for all purchases made in IOS.
		/////Returns TStoreErrorEnum object as in PurchaseResult.
		///</summary>
		public IPromise<Nothing> TStoreFinalizeAll(System.Guid sessionHash)
		{
			// Only the session is sent. The server decides which unfinished purchases are
			// replayed, and the ServerResult body is reduced to Nothing.
			return ServerResultExtractor.Peel(RestClient.Post<TStoreFinalizeAllArgsImpl, ServerResult>(new Uri("TStore/FinalizeAll", UriKind.Relative), new TStoreFinalizeAllArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
			}), x => new Nothing());
		}
		
		
		[DataOnlyObject]
		internal sealed class TStoreInitializePurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public int ProductId { get; set; }
			/// <summary>
			/// Price is a string and is forwarded untouched. Any format checks belong to the server
			/// or the caller.
			/// </summary>
			public string Price { get; set; }
		}
		
		///<summary>
		///Stage 1/2 of TStore purchase; Create an entry in TStorePurchases DB which contains the order, then:
		///
		///By default the user does not need to enter any information,
		///which is why Unity can handle some scenarios before even showing the dialog.
		///It is possible to change this behavior temporarily if some scenarios cause issues.
		///TStore::setAuthenticationParam( TStore::AUTHENTICATION::COMPULSORY )
		///TStore is used by all Korean Android users.
		///We need to make an order for UID assignment before requesting a payment to T Store. The purchase process does not involve
		///any code execution of our end because it is required to follow preset order to remain compliant and
		///communication protocol with the TStore app is handled by Unity.
		///Documentation may be out of date, but we asked so that the second step handles getting the UID.
		///
		///Basically we create buy order and get a unique ID. Send this ID to TStore Manager in Unity via UnityMessage with tstub.purchase parameters then the rest is by our reference code.
		///
		///We asked that reference code returns the UID of the buy order (ProductID) to identify the user transaction in the TStore.
		///It is importing to note that Unity tstub requires  ID and Price parameters to make a transaction through TStore.
		///
		///One can implement methods(getproducts,refresh(?)) to centralize product price formats and use across iOS and Android to overcome this puzzle.
		///
		///Private Product setting for TStore.
		///Max purchase allowed yearly, not the price.
		///This method initializes the purchase through TStore
		///withTransactionUID is a parametric message,
		///for example ({price : 1800} or {price : 1800 , productId : 2.}).
		///This value is used by TStore for giving the UID of the product.
		/////Returns TStoreErrorEnum object as in PurchaseResult.
		///</summary>
		public IPromise<TStorePurchaseResult> TStoreInitializePurchase(System.Guid sessionHash, int productId, string price)
		{
			// Stage one. The returned TStorePurchaseResult carries the transaction id that
			// TStorePurchase and TStoreCancelPurchase later take as an int.
			return ServerResultExtractor.Peel(RestClient.Post<TStoreInitializePurchaseArgsImpl, TStorePurchaseResult>(new Uri("TStore/InitializePurchase", UriKind.Relative), new TStoreInitializePurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				ProductId = productId, 
				Price = price, 
			}));
		}
		
		
		[DataOnlyObject]
		internal sealed class TStorePurchaseArgsImpl
		{
			public System.Guid AppKey { get; set; }
			public System.Guid SessionHash { get; set; }
			public string TStoreTransactionId { get; set; }
			public string Receipt { get; set; }
			public int TransactionId { get; set; }
		}
		
		///<summary>
		///Method that finalizes a previously initiated TStore purchase.
		///Stage 2/2 for TStore purchases
		///This function marks the purchase as completed so that Store can return the purchased items
		///
		///Basically for this stage, we will inform the TStore Manager via UnityMessage about the completion of the purchase with "paySync:" parameters(SFP-06)
		///Then Unity will send Receipt and TransactionId back to us for finalizing and delivering our product to user.
		///
		///TStore product purchase.
		///After the purchase is completed, the Receipt item can be used to call TStore for the verification of payment.
		///The Receipt function verifies whether the transaction made with TStore has been made validly.
		///If the verification succeed, ReceiptResultTrue handles your consumable products by either
		///consuming the product or storing a record that the customer has purchased it.
		///If the receipt is removed by the customer,
		///it is considered as a normal transaction and will not be returned.
		//(except in cases where your app caches this data)..
		///Returns transactionId and completed status in the result DTO.
		///</summary>
		public IPromise<TStorePurchaseResult> TStorePurchase(System.Guid sessionHash, string tStoreTransactionId, string receipt, int transactionId)
		{
			// Stage two sends the store's own transaction id and receipt together with the id from
			// stage one. Mixing ids from different orders is not caught here.
			return ServerResultExtractor.Peel(RestClient.Post<TStorePurchaseArgsImpl, TStorePurchaseResult>(new Uri("TStore/Purchase", UriKind.Relative), new TStorePurchaseArgsImpl
			{
				AppKey=AppKey,
				SessionHash = sessionHash, 
				TStoreTransactionId = tStoreTransactionId, 
				Receipt = receipt, 
				TransactionId = transactionId, 
			}));
		}
		
	}
}

#pragma warning restore 1591
