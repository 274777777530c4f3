/*
 * Provides in-app purchasing through the TStore client, using the account-system server as the
 * record of products and transactions. Product lists come from two sources fetched one after the
 * other, the server's TStore product list and the TStore client's product query, and are joined by
 * TStore product id. A purchase first opens a transaction on the server, then asks TStore for
 * payment under that server transaction id. It then either confirms the receipt with the server or
 * tells the server to cancel. All calls use the session hash and game name held by the shared
 * SessionContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class TStoreInAppPurchaseService : IInAppPurchaseService
    {
        internal SessionContext SessionContext { get; private set; }

        internal TStoreInAppPurchaseService(SessionContext sessionContext)
        {
            SessionContext = sessionContext;
        }

        public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
        {
            var response = new Promise<ReadOnlyCollection<IInAppProduct>>();

            // The TStore query starts only after the server list arrives; an error from either
            // step is set on response, so callers see a single outcome.
            GetProductsFromAccountSystem()
                .Then(products =>
                      {
                          GetProductsFromTStore()
                              .Then(tstoreProducts =>
                                    {
                                        SetProductList(products.Value, tstoreProducts.Value, response);
                                    })
                                    .OnError(p => response.Set(p.Error));                          
                      })
                .OnError(p => response.Set(p.Error));
          return response;
        }

        private void SetProductList(
            IEnumerable<ProductResult> products,
            IEnumerable<TStoreProductData> tStoreInAppProducts,
            Promise<ReadOnlyCollection<IInAppProduct>> response)
        {
            // Keyed by ProductId so each server product can look up its TStore price; duplicate
            // ids make ToDictionary throw.
            var tStoreProducts = tStoreInAppProducts.ToDictionary(p => p.ProductId, new AotCompatibleComparer<string>());

            response.Set(new ReadOnlyCollection<IInAppProduct>(
                products.Select(
                accountSystemProduct =>
                {
                    TStoreProductData tStoreProduct;
                    // Server products without a TStore match are still listed, with both price
                    // fields set to "<unknown product>". For example, a TStore price of 1200 gives
                    // Price "1200" and FormattedPrice "1200 ₩".
                    bool isPriceAvailable = tStoreProducts.TryGetValue(accountSystemProduct.TstoreProductId, out tStoreProduct);
                    string formattedPrice = isPriceAvailable ? string.Format("{0:#########.} ₩", tStoreProduct.Price) : "<unknown product>";
                    string price = isPriceAvailable ? tStoreProduct.Price.ToString(CultureInfo.InvariantCulture) : "<unknown product>";
                    return (IInAppProduct)
                        new InAppProduct
                        {
                            CliffChips = accountSystemProduct.CliffChips,
                            Description = accountSystemProduct.Description,
                            TstoreProductId = accountSystemProduct.TstoreProductId,
                            Id = accountSystemProduct.ProductId,
                            Name = accountSystemProduct.Name,
                            Price = price,
                            FormattedPrice = formattedPrice,
                            Currency = "KRW"
                        };
                }).ToList()));
        }

        private IPromise<List<TStoreProductData>> GetProductsFromTStore()
        {
            // Flattens the client's query result into a list of product records.
            return SessionContext.TstoreClient.QueryProductInfo().ForwardTo(p => p.Result.Products.ToList());
        }

        private IPromise<List<ProductResult>> GetProductsFromAccountSystem()
        {
            return SessionContext.Static.AccountSystemWebCommunication.GetProducts(
                SessionContext.SessionHash,
                SessionContext.Static.GameName,
                Interfaces.Platform.TStore);
        }

        public IPromise<PurchaseResult> Purchase(IInAppProduct product)
        {
            // The cast requires a product built by GetProductList, since Name and TstoreProductId
            // are read from InAppProduct; any other IInAppProduct implementation throws
            // InvalidCastException.
            var inAppProduct = (InAppProduct) product;
            // In the chain below, r is the server's init result and w sets parentResponse. Success
            // is reported after the server confirms the receipt; an error in the TStore step leads
            // to a server cancel reported as Failed. Both outcomes pass through
            // CreatePurchaseResult.
            var parentResponse = new Promise<PurchaseResult>();
            //quite a huge, but much cleaner. No need to save intermediate results in fields
            InitializePurchase(product)
                .ForwardTo(parentResponse,
                    (r, w) => SendPaymentRequestToTstore(inAppProduct, r).Then(t =>
                        ProcessPurchase(t, r)
                            .Then(p => w.Set(CreatePurchaseResult(p, PurchaseResultCode.Success))))
                            .OnError(t => CancelPurchase(t.Error, r)
                                .Then(p => w.Set(CreatePurchaseResult(p, PurchaseResultCode.Failed)))));
            return parentResponse;
        }

        private IPromise<TStorePurchaseResult> InitializePurchase(IInAppProduct product)
        {
            return SessionContext.Static.AccountSystemWebCommunication
                .TStoreInitializePurchase(SessionContext.SessionHash,
                    product.Id,
                    product.Price);
        }

        private static PurchaseResult CreatePurchaseResult(IPromise<TStorePurchaseResult> p, PurchaseResultCode purchaseResultCode)
        {
            // A server call that did not succeed reports Exception, overriding the requested
            // Success or Failed code.
            if (p.Value.Code != TStorePurchaseCode.Ok)
            {
                return new PurchaseResult
                {
                    Code = PurchaseResultCode.Exception
                };
            }
            return new PurchaseResult { Code = purchaseResultCode };
        }

        private IPromise<TStorePurchaseResult> CancelPurchase(Exception exception, TStorePurchaseResult initPurchaseResult)
        {
            // Records the failure message against the transaction opened by InitializePurchase.
            return SessionContext.Static.AccountSystemWebCommunication
                .TStoreCancelPurchase(SessionContext.SessionHash,
                    initPurchaseResult.TransactionId,
                    exception.Message);
        }

        private IPromise<TStorePurchaseResult> ProcessPurchase(TStoreResponse tstoreResponse, TStorePurchaseResult initPurchaseResult)
        {
            // Only the result code "0000" sends the TStore transaction id and receipt, together
            // with the server transaction id, to the server; any other code yields a promise
            // already failed with TStore's message.
            if (tstoreResponse.Result.Code == "0000")
            {
                return SessionContext.Static.AccountSystemWebCommunication
                    .TStorePurchase(SessionContext.SessionHash,
                        tstoreResponse.Result.TransactionId,
                        tstoreResponse.Result.Receipt,
                        initPurchaseResult.TransactionId);
            }
            return new Promise<TStorePurchaseResult>().Set(new Exception(tstoreResponse.Result.Message));
        }

        private IPromise<TStoreResponse> SendPaymentRequestToTstore(InAppProduct inAppProduct, TStorePurchaseResult initResult)
        {
            return SessionContext.TstoreClient.RequestPayment(
                inAppProduct.Name,
                inAppProduct.TstoreProductId,
                initResult.TransactionId.ToString(CultureInfo.InvariantCulture),
                String.Empty);
        }

        public void FinalizeAll()
        {
            // The server call's promise is discarded, so callers cannot wait for or observe its
            // outcome.
            SessionContext.Static
                .AccountSystemWebCommunication
                .TStoreFinalizeAll(SessionContext.SessionHash);
        }
    }
}
