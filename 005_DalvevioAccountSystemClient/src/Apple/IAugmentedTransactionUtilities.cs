/*
 * Declares a synchronous step that combines Apple transaction data with in-app products to yield
 * augmented transactions.
 */
#region

using System.Collections.Generic;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IAugmentedTransactionUtilities {
		IEnumerable<AugmentedTransaction> AugmentTransactions( IEnumerable<AppleTransactionData> transactions, IEnumerable<IInAppProduct> products );
	}
}
