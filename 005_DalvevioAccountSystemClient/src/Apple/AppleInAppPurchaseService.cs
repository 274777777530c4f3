/*
 * Runs the Apple purchase flow: it buys through StoreKit, then either logs an aborted purchase or
 * has the account system verify the receipt, and it maps every outcome to a PurchaseResult. It
 * also forwards pending transactions to the account system and supplies the product list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.AccountSystem.Client.Apple
{
	public sealed class AppleInAppPurchaseService : IInAppPurchaseService
	{
		private IAppleProductListService mAppleProductService;
		private IAppleTransactionService mAppleTransactionService;
		private readonly IAccountSystemInternalClient mAccountSystemInternalClient;


		internal SessionContext SessionContext
		{
			get;
			private set;
		}
		
		internal AppleInAppPurchaseService(SessionContext sessionContext, IAppleProductListService appleProductService, IAppleTransactionService appleTransactionService, IAccountSystemInternalClient accountSystemInternalClient)
		{
			mAppleTransactionService = appleTransactionService;
			mAccountSystemInternalClient = accountSystemInternalClient;
			mAppleProductService = appleProductService;
			SessionContext = sessionContext;
		}

		public IPromise<PurchaseResult> Purchase(IInAppProduct product)
		{
			// The cast throws if the product is not an InAppProduct, such as one from the product
			// list service.
			var inAppProduct = (InAppProduct)product;
			// A quantity of 1 is requested; the StoreKit result then goes to the private overload.
			return SessionContext.StoreKitWrapper.PurchaseProduct(inAppProduct.AppleProductId, 1)
				.Then(ppd => Purchase(inAppProduct, ppd));
		}


		private IPromise<PurchaseResult> Purchase(InAppProduct product, PurchaseProductData purchaseProductData)
		{
			var result = new Promise<PurchaseResult>();
			// For a failed StoreKit purchase, a cancellation maps to UserCancelled and anything
			// else to Rejected. The result is set in both the success and error branches of the
			// log call, so a failed log post never blocks the caller.
			if (!purchaseProductData.WasSuccessful)
			{
				var purchaseResult = new PurchaseResult { Code = purchaseProductData.IsCancelled ? PurchaseResultCode.UserCancelled : PurchaseResultCode.Rejected };
				
				SessionContext.Static.AccountSystemWebCommunication.LogPurchaseAbruption(SessionContext.SessionHash, product.Id, product.Currency, product.Price, product.Country, purchaseProductData.ErrorMessage)
					.Then(p=>
					{
						result.Set(purchaseResult);
					})
					.OnError(p =>
					{
						result.Set(purchaseResult);
					});
					return result;
			}
			

			// Sends the transaction and its base64 receipt for verification. A Success code maps
			// to Success and any other code to Rejected.
			SessionContext.Static.AccountSystemWebCommunication.Purchase(SessionContext.SessionHash, purchaseProductData.TransactionIdentifier, product.Id, product.Currency, product.Price, purchaseProductData.Base64EncodedTransactionReceipt, product.Country)
					.Then(p => 
					{
						result.Set(p.Value.Code == ApplePurchaseCode.Success ?
							new PurchaseResult { Code = PurchaseResultCode.Success } :
							new PurchaseResult { Code = PurchaseResultCode.Rejected });
					})
				.OnError(p => HandlePurchaseValidationError(p, result))
			;
			
			return result;
		}

		/// <summary>
		/// A verification request that errors is logged and reported as Rejected, so the caller
		/// gets a result instead of an error.
		/// </summary>
		private void HandlePurchaseValidationError(IPromise<ApplePurchaseResult> purchasePromise, Promise<PurchaseResult> resultPromise)
		{
			SessionContext.Static.Logger.Error("Purchase verification failed: {0}", purchasePromise.Error.Message);
			resultPromise.Set(new PurchaseResult { Code = PurchaseResultCode.Rejected });
		}
		
		public void FinalizeAll()
		{
			//Possibility of getting pending transactions from account system.
			mAppleTransactionService.AddPendingTransactionsToAccountSystem();
			// Runs after the pending push so that transactions finishing later are also forwarded.
			SessionContext.StoreKitWrapper.SubscribeForPendingTransactionFinished(mAccountSystemInternalClient.AddTransactionsToAccountSystem);
		}

		public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
		{
			var promise = new Promise<ReadOnlyCollection<IInAppProduct>>();
			// Copies the service's value or error into a new promise.
			mAppleProductService.GetProductList().Then(x => promise.Set(x.Value)).OnError(x => promise.Set(x.Error));
			return promise;
		}
	}
}
