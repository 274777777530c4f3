/*
 * Feeds Apple transactions to the account system: it first augments them with product data, then
 * posts one purchase per augmented transaction. The single-transaction overload wraps its argument
 * in a one-element list.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client.Apple
{
	public sealed class AccountSystemInternalClient : IAccountSystemInternalClient
	{
		private readonly SessionContext mSessionContext;
		private readonly IAugmentedTransactionService mAugmentedTransactionService;
		
		internal AccountSystemInternalClient(SessionContext sessionContext, IAugmentedTransactionService augmentedTransactionService)
		{
			mAugmentedTransactionService = augmentedTransactionService;
			mSessionContext = sessionContext;
		}

		public void AddTransactionsToAccountSystem(AppleTransactionData transaction)
		{
			AddTransactionsToAccountSystem(new List<AppleTransactionData>{ transaction });
		}

		public void AddTransactionsToAccountSystem(List<AppleTransactionData> transactions)
		{
			// Returns before augmentation or any post completes; the promise from each Purchase
			// call is not observed. Country is passed as null here.
			mAugmentedTransactionService.AugmentTransactions(transactions)
				.Then(augmentedTransactions =>
				{
					foreach(var augmentedTransaction in augmentedTransactions.Value)
					{
						mSessionContext.Static.AccountSystemWebCommunication.Purchase(mSessionContext.SessionHash, augmentedTransaction.TransactionIdentifier, augmentedTransaction.ProductId, augmentedTransaction.Currency, augmentedTransaction.Price, augmentedTransaction.Receipt, null);
					}
				});
		}
	}
}
