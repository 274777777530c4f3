/*
 * Declares a handler for one purchase: StartPurchase begins it, the success, failure and cancel
 * callbacks take StoreKit event arguments, and Promise carries the outcome. EnterFinalizeMode
 * supplies an action for transaction data.
 */
#region

using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

#endregion

namespace Dalvevio.AccountSystem.Client {
	public interface IPurchaseProductHandler {
		Promise< PurchaseProductData > Promise { get; }

		bool StartPurchase();

		void PurchaseSuccessful( object sender, StoreKitTransactionArgs args );

		void PurchaseFailed( object sender, StoreKitPurchaseArgs args );

		void PurchaseCanceled( object sender, StoreKitPurchaseArgs args );

		void EnterFinalizeMode( Action<AppleTransactionData> action );
	}
}
