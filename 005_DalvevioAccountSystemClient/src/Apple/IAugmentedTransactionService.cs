/*
 * Declares an asynchronous step that turns a list of Apple transaction data into a sequence of
 * augmented transactions.
 */
#region

using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IAugmentedTransactionService {
		IPromise<IEnumerable<AugmentedTransaction>> AugmentTransactions( List<AppleTransactionData> transactions );
	}
}
