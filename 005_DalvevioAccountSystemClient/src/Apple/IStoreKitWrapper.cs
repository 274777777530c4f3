/*
 * Declares a disposable wrapper that requests product data and starts purchases, both through
 * promises, and reads saved transactions synchronously. Callers also register an action for
 * transactions that finish while pending.
 */
#region

using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client.Apple {
	public interface IStoreKitWrapper : IDisposable {
		void SubscribeForPendingTransactionFinished( Action< AppleTransactionData > action );

		IPromise< List< AppleProduct > > RequestProductData( List< string > productIds );

		IPromise<PurchaseProductData> PurchaseProduct( string productIdentifier, int quantity );

		List< AppleTransactionData > GetAllSavedTransactionsExcept( IEnumerable< string > ids );
	}
}
