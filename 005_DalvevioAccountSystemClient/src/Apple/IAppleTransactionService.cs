/*
 * Declares one operation on pending transactions that resolves a promise of Nothing when it
 * completes.
 */
#region

using Dalvevio.Core.Compatibility.Promises;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IAppleTransactionService {
		IPromise<Nothing> AddPendingTransactionsToAccountSystem();
	}
}
