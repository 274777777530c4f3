/*
 * Bridges the plugin's static GoogleIAB calls and GoogleIABManager events to the promise-based
 * IGoogleIAB interface. Each request method stores a fresh promise in a field and then calls the
 * plugin; the matching event handler later settles that promise from the callback data. Handlers
 * are attached only by Enable and removed by Disable, so Enable must run first for event results
 * to reach the promises. Billing-support events maintain an error string that gates purchases and
 * product queries. Both kinds of inventory query use the same plugin call and the same pair of
 * events.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compability.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.ExternalServices.InAppBillingAndroid
{
	/// <summary>
	/// Class for connecting to google inapp billing. Do not use it directly, base interface- <see cref="IGoogleIAB"/>
	/// </summary>
	public sealed class GooglePuginAdapter : IGoogleIAB
	{
		/// <summary>
		/// Pending purchase. Each PurchaseProduct call replaces it, and the purchase success or
		/// failure handlers settle it. Unlike the query promises, it is not cleared after it is
		/// settled.
		/// </summary>
		Promise<GoogleNegotiationResult> mPurchasePromise;
		/// <summary>
		/// Set to null once settled, so a later inventory event does not settle the same promise
		/// again.
		/// </summary>
		Promise<List<GoogleNegotiationResult>> mQueryInventoryPromise;
		Promise<List<IGoogleInAppProduct>> mQueryAvailableProductsPromise;
		/// <summary>
		/// Error text from billingNotSupportedEvent. Null or empty counts as supported, which is
		/// also the state before any billing event arrives.
		/// </summary>
		String mBillingNotSupportedError;

		/// <summary>
		/// Purchase product in google pay.
		/// </summary>
		/// <param name="googleProductId">Id of product in google pay/ </param>
		/// <returns>promise of purchase result, if cannot connect or another error  the promise gets error to be handled.</returns>
		public IPromise<GoogleNegotiationResult> PurchaseProduct(string googleProductId)
		{
			Logger.Info("GooglePuginAdapter.PurchaseProduct(productId: {0}, billingError: {1}): start purchase", googleProductId, mBillingNotSupportedError);
			// Created before the plugin call so the purchase handlers can find it. When billing is
			// unsupported, it is rejected at once and the plugin is not called.
			mPurchasePromise = new Promise<GoogleNegotiationResult>();
			if (IsBillingSupported())
			{
				GoogleIAB.purchaseProduct(googleProductId);
			}
			else
			{
				mPurchasePromise.Set(new GoogleInAppBillingNotAvailableException());
			}
			return mPurchasePromise;
		}

		/// <summary>
		/// Consume product by its id.
		/// </summary>
		/// <param name="googleProductId">Id of product in google pay.</param>
		public void ConsumeProduct(string googleProductId)
		{
			Logger.Info("GooglePuginAdapter.ConsumeProduct(productId: {0})", googleProductId);
			GoogleIAB.consumeProduct(googleProductId);
		}

		/// <summary>
		/// Queries google pay for player inventory. If something goes wrong the promise gets the error.
		/// </summary>
		/// <returns>promise of inventory</returns>
		/// <param name="googleProductIds">Google product identifiers.</param>
		public IPromise<List<GoogleNegotiationResult>> QueryInventory(List<string> googleProductIds)
		{
			Logger.Info("GooglePuginAdapter.QueryInventory(productIds: {0}) start query", string.Join(",", googleProductIds.ToArray()));
			mQueryInventoryPromise = new Promise<List<GoogleNegotiationResult>>();
			// No billing-support check here. The promise is settled only by the inventory success
			// or failure handlers.
			GoogleIAB.queryInventory(googleProductIds.ToArray());
			return mQueryInventoryPromise;
		}

		/// <summary>
		/// Queries the available products from the google inventory.
		/// </summary>
		/// <returns>The available products promise.</returns>
		public IPromise<List<IGoogleInAppProduct>> QueryAvailableProducts(List<string> googleProductIds)
		{
			Logger.Info("GooglePuginAdapter.QueryAvailableProducts(productIds: {0}, billingError: {1})", string.Join(",", googleProductIds.ToArray()), mBillingNotSupportedError);
			mQueryAvailableProductsPromise = new Promise<List<IGoogleInAppProduct>>();
			if (IsBillingSupported())
			{
				// Same plugin query as QueryInventory. On success this promise receives the
				// products list, while an inventory promise receives the purchases list.
				GoogleIAB.queryInventory(googleProductIds.ToArray());
			}
			else
			{
				mQueryAvailableProductsPromise.Set(new GoogleInAppBillingNotAvailableException());
			}
			return mQueryAvailableProductsPromise;
		}

		private bool IsBillingSupported()
		{
			// Example: null or "" gives true, and any non-empty error text gives false.
			return String.IsNullOrEmpty(mBillingNotSupportedError);
		}

		/// <summary>
		/// Initialize the specified key.
		/// </summary>
		/// <param name="publisherKey">
		/// Connection key.
		/// </param>
		public void Initialize(String publisherKey)
		{
			// Only forwards the key to the plugin; no event handlers are attached here.
			GoogleIAB.init(publisherKey);
		}

		/// <summary>
		/// Enable purchasing. If not called no purchasing will be available
		/// </summary>
		public void Enable()
		{
			Logger.Info("GooglePuginAdapter.Enable(): Listening google events");
			// Each call adds another subscription, so two Enable calls run every handler twice per
			// event. Pair each Enable with a Disable.
			GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
			GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
			GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
			GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
			GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
			GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
			GoogleIABManager.billingSupportedEvent += OnBillingSupported;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnPurchaseCompletedAwaitingVerification;
		}

		private void OnPurchaseCompletedAwaitingVerification(string purchaseData, string signature)
		{
			Logger.Info("GooglePuginAdapter.OnPurchaseCompletedAwaitingVerification(purchaseData: {0}, signature: {1}):", purchaseData, signature);
		}

		private void OnBillingSupported()
		{
			Logger.Info("GooglePuginAdapter.OnBillingSupported(): ");
			// Clearing the error lets later purchases and product queries reach the plugin again.
			mBillingNotSupportedError = null;
		}

		private void OnBillingNotSupported(string error)
		{
			mBillingNotSupportedError = error;
			Logger.Info("GooglePuginAdapter.OnBillingNotSupported(error: {0}): ", error);
		}

		/// <summary>
		/// Disable purchasing. Stops listening to google events.
		/// </summary>
		public void Disable()
		{
			Logger.Info("GooglePuginAdapter.Disable(): Stopped Listening google events");
			// Removes the handlers added by Enable. Promises still pending afterwards are no
			// longer settled by events.
			GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
			GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
			GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
			GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
			GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
			GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
			GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= OnPurchaseCompletedAwaitingVerification;
		}

		/// <summary>
		/// Consume results are only logged. ConsumeProduct returns nothing, so callers get no
		/// completion signal.
		/// </summary>
		private void OnConsumePurchaseFailed(string error)
		{
			Logger.Info("GooglePuginAdapter.OnConsumePurchaseFailed(): {0}", error);
		}

		private void OnConsumePurchaseSucceeded(GooglePurchase purchase)
		{
			Logger.Info("GooglePuginAdapter.OnConsumePurchaseSucceeded(): {0}", purchase.productId);
		}

		private void OnQueryInventoryFailed(string error)
		{
			Logger.Info("GooglePuginAdapter.OnQueryInventoryFailed(): {0}", error);
			if (mQueryInventoryPromise != null)
			{
				// Rejects both pending queries with the plugin's error text and then clears them,
				// because one failure event stands for the shared plugin query.
				mQueryInventoryPromise.Set(new InvalidOperationException(error));
				mQueryInventoryPromise = null;
			}
			if (mQueryAvailableProductsPromise != null)
			{
				mQueryAvailableProductsPromise.Set(new InvalidOperationException(error));
				mQueryAvailableProductsPromise = null;
			}
		}

		private void OnPurchaseFailed(string obj)
		{
			Logger.Info("GooglePuginAdapter.OnPurchaseFailed({0})", obj);
			// A failed purchase resolves rather than rejects the promise, with Success false.
			// Callers must check Success, and the plugin's error text is only logged. This relies
			// on PurchaseProduct having set the field first.
			mPurchasePromise.Set(new GoogleNegotiationResult()
				{
					Success = false
				});
		}

		private void OnPurchaseSucceeded(GooglePurchase purchase)
		{
			Logger.Info("GooglePuginAdapter.OnPurchaseSucceeded({0})", purchase);
			// Expects mPurchasePromise to have been set by PurchaseProduct before the plugin
			// reports success.
			mPurchasePromise.Set(AsGoogleNegotiationResult(purchase));
		}

		private void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> products)
		{
			Logger.Info("GooglePuginAdapter.OnQueryInventorySucceeded(purchases: {0}, products {1})", purchases.Count, products.Count);
			// A single success event answers whichever queries are pending. With both pending, the
			// inventory promise gets purchases and the products promise gets SKU info.
			if (mQueryInventoryPromise != null)
			{
				mQueryInventoryPromise.Set(purchases.Select(p => AsGoogleNegotiationResult(p)).ToList());
				mQueryInventoryPromise = null;
			}
			if (mQueryAvailableProductsPromise != null)
			{
				mQueryAvailableProductsPromise.Set(products.Select(p => AsGoogleInAppProduct(p)).ToList());
				mQueryAvailableProductsPromise = null;
			}

		}

		/// <summary>
		/// Copies the SKU fields one to one into GoogleInAppProduct.
		/// </summary>
		private IGoogleInAppProduct AsGoogleInAppProduct(GoogleSkuInfo product)
		{
			return new GoogleInAppProduct()
			{
				Title = product.title,
				FormattedPrice = product.formattedPrice,
				Price = product.price,
				CurrencyCode = product.currency,
				Type = product.type,
				Description = product.description,
				ProductId = product.productId
			};
		}

		/// <summary>
		/// Carries the raw purchase JSON as Message together with its signature and product id,
		/// always marked as successful.
		/// </summary>
		private GoogleNegotiationResult AsGoogleNegotiationResult(GooglePurchase purchase)
		{
			return new GoogleNegotiationResult()
			{
				Message = purchase.originalJson,
				Signature = purchase.signature,
				GoogleProductId = purchase.productId,
				Success = true
			};
		}

		/// <summary>
		/// Update this instance. 
		/// NO USED
		/// </summary>
		public void Update()
		{
		}
	}
}
