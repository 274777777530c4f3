/*
 * Wraps a StoreKit facade so that its callback events feed two handler objects and callers get
 * promises instead. The constructor subscribes the request handler to product-list events and the
 * purchase handler to success, failure and cancel events. Dispose removes exactly those
 * subscriptions, so the instance must be disposed to detach from the kit. Product requests and
 * purchases pass the handlers' start checks before the kit is called, while saved-transaction
 * queries read the kit directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client.Apple
{
    public sealed class StoreKitWrapper : IStoreKitWrapper, IDisposable
    {
        internal IStoreKitFacade Kit { get; private set; }

        internal IRequestProductDataHandler RequestProductDataHandler { get; private set; }

        internal IPurchaseProductHandler PurchaseProductHandler { get; private set; }

        public StoreKitWrapper(IStoreKitFacade kit, IRequestProductDataHandler requestProductDataHandler, IPurchaseProductHandler purchaseProductHandler)
        {
            Kit = kit;

            RequestProductDataHandler = requestProductDataHandler;
            kit.ProductListReceived += RequestProductDataHandler.ProductListReceived;

            PurchaseProductHandler = purchaseProductHandler;
            kit.PurchaseSuccessful += PurchaseProductHandler.PurchaseSuccessful;
            kit.PurchaseFailed += PurchaseProductHandler.PurchaseFailed;
            kit.PurchaseCanceled += PurchaseProductHandler.PurchaseCanceled;
        }

        public void SubscribeForPendingTransactionFinished(Action<AppleTransactionData> action)
        {
            // The handler gets the action before the kit starts finishing transactions, so any
            // events raised during that call find it already set.
            PurchaseProductHandler.EnterFinalizeMode(action);
            Kit.FinishPendingTransactions();
        }

        public IEnumerable<AppleTransactionData> GetAllSavedTransactions()
        {
            return Kit.GetAllSavedTransactions();
        }

        public List<AppleTransactionData> GetAllSavedTransactionsExcept(IEnumerable<string> ids)
        {
            // Each saved transaction scans ids once, and the result is built into a list right
            // away.
            return Kit.GetAllSavedTransactions().Where(x => !ids.ContainsAotCompatible(x.TransactionIdentifier)).ToList();
        }

        public IPromise<List<AppleProduct>> RequestProductData(List<string> productIds)
        {
            var p = new Promise<List<AppleProduct>>();

            // Only a true result sends a request to the kit; otherwise p is just handed to the
            // handler, and this call's productIds are never used.
            if (RequestProductDataHandler.StartOrAttach(p))
            {
                Kit.RequestProductData(productIds);
            }

            return p;
        }

        public IPromise<PurchaseProductData> PurchaseProduct(string productIdentifier, int quantity)
        {
            // A false result means the handler refuses a new purchase, and the kit is not called.
            if (!PurchaseProductHandler.StartPurchase())
            {
                throw new InvalidOperationException("Cannot purchase until the previous operation is done.");
            }

            Kit.PurchaseProduct(productIdentifier, quantity);

            return PurchaseProductHandler.Promise;
        }

        public void Dispose()
        {
            Kit.ProductListReceived -= RequestProductDataHandler.ProductListReceived;

            Kit.PurchaseSuccessful -= PurchaseProductHandler.PurchaseSuccessful;
            Kit.PurchaseFailed -= PurchaseProductHandler.PurchaseFailed;
            Kit.PurchaseCanceled -= PurchaseProductHandler.PurchaseCanceled;
        }
    }
}
