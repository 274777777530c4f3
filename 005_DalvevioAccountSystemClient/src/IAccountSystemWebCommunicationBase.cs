#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client {
	/// <summary>
	/// This is the equivalent of AccountSystemWebCommunicationBase; it contains all of the web calls, but does not provide any
	/// session management.  See that class for more details on thread safety and caching.
	/// </summary>
	[GeneratedCode( "T4", "09/17/2014 22:01:18" )]
	public interface IAccountSystemWebCommunicationBase {
		/// <summary>
		/// Goes through account system and changes the balance of the account associated with the identity hash.
		/// </summary>
		/// <param name="identityHash">The identity hash to be modified.</param>
		/// <param name="newBalance">The new balance.</param>
		/// <param name="refInfo">The reference information.</param>
		/// <returns>A promise that will be resolved after the balance is changed with a CliffChipsResult DTO.</returns>
		IPromise<CliffChipsResult> ChangeBalance( Guid identityHash, int newBalance, string refInfo );

		/// <summary>
		/// Commits the google purchase.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="message">The message.</param>
		/// <param name="signature">The signature.</param>
		/// <returns>IPromise&lt;GooglePurchaseResult&gt;.</returns>
		IPromise<GooglePurchaseResult> CommitGooglePurchase( Guid sessionHash, string message, string signature, string currencyCode, string priceMicros );


		/// <summary>
		/// Finalizes the purchase.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;Nothing&gt;</returns>
		IPromise<Nothing> FinalizeAll( Guid sessionHash, string steamId );

		/// <summary>
		/// Finalizes a steam purchase.  Sends the result to steam to either credit the account (approved) or refund the account (not
		/// approved - fraud detection).
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="orderId">The steam order id.</param>
		/// <param name="approved">If set to <c>true</c> the credit the user with chips; otherwise, refund the user.</param>
		/// <returns>IPromise&lt;Nothing&gt;</returns>
		IPromise<Nothing> FinalizeSteamPurchase( Guid sessionHash, ulong orderId, bool approved );

		/// <summary>
		/// Generates the public and private keys that can be used to make account system calls on behalf of games and a customer.
		/// </summary>
		/// <param name="applicationName">Name of the application.</param>
		/// <param name="validFrom">The valid from.</param>
		/// <param name="validTo">The valid to.</param>
		/// <param name="permissionGroupID">The permission group identifier.</param>
		/// <returns>IPromise&lt;Guid&gt;.</returns>
		IPromise<Guid> GenerateAppKey( string applicationName, DateTime validFrom, DateTime validTo, int permissionGroupID );

		/// <summary>
		/// Generates the linking token.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;System.String&gt;.</returns>
		IPromise<string> GenerateLinkingToken( Guid sessionHash );

		/// <summary>
		/// Gets the balance by identity hash.
		/// </summary>
		/// <param name="identityHash">The identity hash.</param>
		/// <returns>IPromise&lt;CliffChipsResult&gt;.</returns>
		IPromise<CliffChipsResult> GetBalanceByIdentityHash( Guid identityHash );

		/// <summary>
		/// Gets a specified account's balance.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;CliffChipsResult&gt;.</returns>
		IPromise<CliffChipsResult> GetBalanceBySessionHash( Guid sessionHash );

		/// <summary>
		/// Gets the display name of the account associated with the identity hash we provide.
		/// </summary>
		/// <param name="identityHash">The identity hash.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <returns>IPromise&lt;GetDisplayNameResult&gt;.</returns>
		IPromise<GetDisplayNameResult> GetDisplayName( Guid identityHash, string gameName );

		/// <summary>
		/// Gets the identity for session.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;GetIdentityForSessionResult&gt;.</returns>
		IPromise<DTOs.GetIdentityForSessionResult> GetIdentityForSession( Guid sessionHash );

		/// <summary>
		/// Gets multiple display names from the list of identity hashes we provide.
		/// </summary>
		/// <param name="identityHashes">The identity hashes.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <returns>IPromise&lt;GetMultipleDisplayNamesResult&gt;.</returns>
		IPromise<GetMultipleDisplayNamesResult> GetMultipleDisplayNames( Guid[] identityHashes, string gameName );

		/// <summary>
		/// Asynchronously finds out what games a given account owns.
		/// </summary>
		/// <param name="identityHash">The identity hash.</param>
		/// <returns>IPromise&lt;AppOwnershipInfo[]&gt;.</returns>
		IPromise<AppOwnershipInfo[]> GetOwnedgames( Guid identityHash );

		/// <summary>
		/// Gets key/value player information for the given accounts.
		/// </summary>
		/// <param name="identityHashes">The identity hashes.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="keys">The keys.</param>
		/// <returns>IPromise&lt;GetPlayerInfoResult&gt;.</returns>
		IPromise<GetPlayerInfoResult> GetPlayerInfo( Guid[] identityHashes, string gameName, List<string> keys );

		/// <summary>
		/// Gets the products.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="platform">The paltform.</param>
		/// <returns>IPromise&lt;System.Collections.Generic.List&lt;ProductResult&gt;&gt;.</returns>
		IPromise<List<ProductResult>> GetProducts( Guid sessionHash, string gameName, Interfaces.Platform platform );

		/// <summary>
		/// Gets the transactions.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;System.String[]&gt;.</returns>
		IPromise<string[]> GetTransactions( Guid sessionHash );

		/// <summary>
		/// Checks a display name to see if it contains any forbidden words.
		/// </summary>
		/// <param name="displayName">Display name.</param>
		/// <returns>IPromise&lt;HasForbiddenWordsResult&gt;.</returns>
		IPromise<HasForbiddenWordsResult> HasForbiddenWords( string displayName );


		/// <summary>
		/// Initializes a purchase.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="productId">The product id.</param>
		/// <returns>IPromise&lt;Nothing&gt;</returns>
		IPromise<Nothing> InitializeSteamPurchase( Guid sessionHash, string steamId, int productId );

		/// <summary>
		/// Links a session's identity with a Facebook id.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="token">Facebook token.</param>
		/// <returns>FacebookLinkResult with ExistingHash - the session hash for the account holding the provider.</returns>
		IPromise<FacebookLinkResult> LinkFacebookProvider( Guid sessionHash, string token );

		/// <summary>
		/// Logs a purchase which was canceled in app store
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="productId">The product identifier.</param>
		/// <param name="appId">The application identifier.</param>
		/// <param name="currencyCode">The currency code.</param>
		/// <param name="priceMicros">The price micros.</param>
		IPromise<GoogleLogCanceledPurchaseCode> LogCanceledPurchase( Guid sessionHash, string productId, string appId, string currencyCode, string priceMicros );
		
		/// <summary>
		/// Logins the with credentials.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <param name="password">The password.</param>
		/// <returns>IPromise&lt;DalvevioAuthenticateResult&gt;.</returns>
		IPromise<DalvevioAuthenticateResult> LoginWithCredentials( string email, string password );

		/// <summary>
		/// Logins the with facebook.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>IPromise&lt;FacebookAuthenticateResult&gt;.</returns>
		IPromise<FacebookAuthenticateResult> LoginWithFacebook( string token );

		/// <summary>
		/// Logins the with mobile.
		/// </summary>
		/// <param name="platform">The platform.</param>
		/// <param name="deviceId">The device identifier.</param>
		/// <param name="deviceToken">The device token.</param>
		/// <returns>IPromise&lt;AuthenticateMobileDeviceResult&gt;.</returns>
		IPromise<AuthenticateMobileDeviceResult> LoginWithMobile( string platform, string deviceId, string deviceToken );
		
		/// <summary>
		/// Logins the with steam.
		/// </summary>
		/// <param name="ticket">The ticket.</param>
		/// <param name="tag">The tag.</param>
		/// <returns>IPromise&lt;SteamAuthenticateResult&gt;.</returns>
		IPromise<DTOs.SteamAuthenticateResult> LoginWithSteam( string ticket, string tag );

		/// <summary>
		/// Logs out.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;LogOutResult&gt;.</returns>
		IPromise<LogOutResult> Logout( Guid sessionHash );

		/// <summary>
		/// Logs the purchase abruption.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="productId">The product identifier.</param>
		/// <param name="currency">The currency.</param>
		/// <param name="amount">The amount.</param>
		/// <param name="country">The country.</param>
		/// <param name="errorMessage">The error message.</param>
		/// <returns>IPromise&lt;Nothing&gt;.</returns>
		IPromise<Nothing> LogPurchaseAbruption( Guid sessionHash, int productId, string currency, string amount, string country, string errorMessage );

		/// <summary>
		/// Purchases the specified session hash.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="transactionId">The transaction identifier.</param>
		/// <param name="productId">The product identifier.</param>
		/// <param name="currency">The currency.</param>
		/// <param name="amount">The amount.</param>
		/// <param name="receipt">The receipt.</param>
		/// <returns>IPromise&lt;ApplePurchaseResult&gt;.</returns>
		IPromise<ApplePurchaseResult> Purchase( Guid sessionHash, string transactionId, int productId,
			string currency, string amount, string receipt, string country );

		/// <summary>
		/// Registers the credentials.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <param name="password">The password.</param>
		/// <param name="tag">The tag.</param>
		/// <returns>IPromise&lt;DalvevioRegisterResult&gt;.</returns>
		IPromise<DalvevioRegisterResult> RegisterCredentials( string email, string password, string tag );

		/// <summary>
		/// Registers a mobile device for Account System push notifications.  A null or empty deviceToken is allowed, and is done when a device choses
		/// to not receive push nofications.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="deviceIdentifier">The device identifier.</param>
		/// <param name="deviceToken">The device token, which can be null.</param>
		/// <returns>IPromise&lt;Nothing&gt;.</returns>
		IPromise<Nothing> RegisterDeviceForPush( Guid sessionHash, string deviceIdentifier, string deviceToken );

		/// <summary>
		/// Logs into the account they had previously before relinking.
		/// </summary>
		/// <param name="sessionHash">The session hash of the currently logged in account.</param>
		/// <param name="token">The linking token we retrieved earlier from another account wanting to link with us.</param>
		/// <returns>IPromise&lt;Nothing&gt;.</returns>
		IPromise<Nothing> RelinkWithToken( Guid sessionHash, string token );

		/// <summary>
		/// Searches for a player by display name.
		/// </summary>
		/// <param name="searchString">The search string.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="keys">The keys.</param>
		/// <returns>IPromise&lt;GetPlayerInfoResult&gt;.</returns>
		IPromise<GetPlayerInfoResult> SearchByPlayer( string searchString, string gameName, List<string> keys );

		/// <summary>
		/// Sets the display name.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="displayName">Display name.</param>
		/// <returns>IPromise&lt;SetDisplayNameResult&gt;.</returns>
		IPromise<SetDisplayNameResult> SetDisplayName( Guid sessionHash, string gameName, string displayName );

		/// <summary>
		/// Sets key/value pairs for a specific account by identity hash.
		/// </summary>
		/// <param name="identityHash">The identity hash.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="playerInfo">The player information.</param>
		/// <returns>IPromise&lt;SetPlayerInfoResult&gt;.</returns>
		IPromise<SetPlayerInfoResult> SetPlayerInfoByIdentityHash( Guid identityHash, string gameName, Dictionary<string, string> playerInfo );

		/// <summary>
		/// Sets key/value pairs for an account.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="gameName">Name of the game.</param>
		/// <param name="playerInfo">The player information.</param>
		/// <returns>IPromise&lt;SetPlayerInfoResult&gt;.</returns>
		IPromise<SetPlayerInfoResult> SetPlayerInfoBySessionHash( Guid sessionHash, string gameName, Dictionary<string, string> playerInfo );

		/// <summary>
		/// Spends the cliff chips.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="amount">The amount.</param>
		/// <param name="refInfo">The reference information.</param>
		/// <returns>IPromise&lt;CliffChipsResult&gt;.</returns>
		IPromise<CliffChipsResult> SpendCliffChips( Guid sessionHash, int amount, string refInfo );

		/// <summary>
		/// Terminates the specified account system session hash.
		/// </summary>
		/// <param name="identityHash">The identity hash.</param>
		/// <returns>IPromise&lt;Nothing&gt;.</returns>
		IPromise<Nothing> Terminate( Guid identityHash );

		/// <summary>
		/// Cancels TStore purchase
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="transactionId">The transaction ID.</param>
		/// <param name="message">The message.</param>
		/// <returns>IPromise&lt;TStorePurchaseResult&gt;.</returns>
		IPromise<TStorePurchaseResult> TStoreCancelPurchase( Guid sessionHash, int transactionId, string message );

		/// <summary>
		/// Sends request to server to finalize all pending purchases.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <returns>IPromise&lt;Nothing&gt;.</returns>
		IPromise<Nothing> TStoreFinalizeAll( Guid sessionHash );

		/// <summary>
		/// Starts the TStore purchase flow.
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="productId">The product id.</param>
		/// <param name="price">The price.</param>
		/// <returns>IPromise&lt;TStorePurchaseResult&gt;.</returns>
		IPromise<TStorePurchaseResult> TStoreInitializePurchase( Guid sessionHash, int productId, string price );

		/// <summary>
		/// Sends request to server to update transaciton in view of TStore/HeroPlanet
		/// </summary>
		/// <param name="sessionHash">The session hash.</param>
		/// <param name="tStoreTransactionId">The T store transaction id.</param>
		/// <param name="receipt">The receipt.</param>
		/// <param name="transactionId">The transaction ID.</param>
		/// <returns>IPromise&lt;TStorePurchaseResult&gt;.</returns>
		IPromise<TStorePurchaseResult> TStorePurchase( Guid sessionHash, string tStoreTransactionId, string receipt, int transactionId );
	}
}
