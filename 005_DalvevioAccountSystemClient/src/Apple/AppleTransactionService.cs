/*
 * Forwards saved StoreKit transactions that the account system does not already have.
 */
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.AccountSystem.Client.Apple
{
	public sealed class AppleTransactionService : IAppleTransactionService
	{
		private readonly IAccountSystemInternalClient mAccountSystemInternalClient;
		
		private SessionContext SessionContext
		{
			get;
			set;
		}
		
		internal AppleTransactionService(SessionContext sessionContext, IAccountSystemInternalClient accountSystemInternalClient)
		{
			mAccountSystemInternalClient = accountSystemInternalClient;
			SessionContext = sessionContext;
		}
		
		public IPromise<Nothing> AddPendingTransactionsToAccountSystem()
		{
			// Fetches the transactions the account system knows for the session and passes all
			// other saved ones to the internal client.
			return SessionContext.Static.AccountSystemWebCommunication.GetTransactions(SessionContext.SessionHash)
				.ForwardToNothing(accountSystemTransactions =>
				{
					mAccountSystemInternalClient.AddTransactionsToAccountSystem(SessionContext.StoreKitWrapper.GetAllSavedTransactionsExcept(accountSystemTransactions));
				})
			;
		}
	}
}
