/*
 * Lists and buys Google Play in-app products by combining the account system backend with the
 * Google billing wrapper on the shared SessionContext. Listing first fetches the game's Google
 * products from the backend, then asks Google about those IDs, and merges both by Google product
 * ID. A purchase goes to Google first. Then either its receipt is committed to the backend or a
 * cancellation is logged there, and committed items are consumed. FinalizeAll repeats the
 * commit-and-consume step for purchases that Google's inventory still reports.
 */
namespace Dalvevio.AccountSystem.Client
{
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

    /// <summary>
    /// An implementation of an in-app purchase mechanism for Google.
    /// </summary>
    public sealed class GoogleInAppPurchaseService : IInAppPurchaseService
    {
        internal SessionContext SessionContext { get; private set; }

        internal GoogleInAppPurchaseService(SessionContext sessionContext)
        {
            SessionContext = sessionContext;
        }

        /// <summary>
        /// The two requests run in order because the Google query needs the product IDs from the
        /// backend; the returned promise is set only inside the inner callback.
        /// </summary>
        public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
        {
            var response = new Promise<ReadOnlyCollection<IInAppProduct>>();

            GetProducts().Then(products =>
            {
                GetAvailableGoogleProducts(products).Then(inventory =>
                {
                    SetProductList(products.Value, inventory.Value, response);
                });
            });

            return response;
        }

        private void SetProductList(
            IEnumerable<ProductResult> products,
            IEnumerable<IGoogleInAppProduct> googleInAppProducts,
            Promise<ReadOnlyCollection<IInAppProduct>> response)
        {
            // Indexes Google's answers by product ID; a duplicate ID in Google's answer makes
            // ToDictionary throw.
            var productLookup = googleInAppProducts.ToDictionary(p => p.ProductId, new AotCompatibleComparer<string>());
            response.Set(new ReadOnlyCollection<IInAppProduct>(products.Select(x =>
            {
                IGoogleInAppProduct match;

                // A backend product that Google did not return leaves match null, so the price,
                // the formatted price and the currency all read "<unknown product>".
                string formattedPrice = productLookup.TryGetValue(x.GoogleProductId, out match)
                    ? match.FormattedPrice
                    : "<unknown product>";

                // The Google product ID is kept on the concrete type so that Purchase can map the
                // product back to Google.
                return (IInAppProduct)new InAppProduct
                {
                    CliffChips = x.CliffChips,
                    Description = x.Description,
                    GoogleProductId = x.GoogleProductId,
                    Id = x.ProductId,
                    Name = x.Name,
                    Price = match != null ? match.Price : "<unknown product>",
                    FormattedPrice = formattedPrice,
                    Currency = match != null ? match.CurrencyCode : "<unknown product>"
                };
            }).ToList()));
        }

        /// <summary>
        /// Reads products.Value directly, so it relies on the promise already being resolved, as it
        /// is inside GetProductList's callback.
        /// </summary>
        private IPromise<List<IGoogleInAppProduct>> GetAvailableGoogleProducts(IPromise<List<ProductResult>> products)
        {
            //Ask the google play service for the available app products.
            return SessionContext.GoogleIab.QueryAvailableProducts(products.Value.Select(p => p.GoogleProductId).ToList());
        }

        private IPromise<List<ProductResult>> GetProducts()
        {
            //Web-request all the products from the Account-System service... 
            return SessionContext.Static.AccountSystemWebCommunication.GetProducts(
                SessionContext.SessionHash, //The Global Current Session Hash
                SessionContext.Static.GameName, //The Global Game Name
                Platform.Google); //Platform to get products for
        }

        public IPromise<PurchaseResult> Purchase(IInAppProduct product)
        {
            if (product == null)
                throw new ArgumentException("product");

            // Only products built by this client are accepted; any other IInAppProduct
            // implementation throws InvalidCastException here.
            var inAppProduct = (InAppProduct)product;

            //Create the promise that will be completed once the whole delegation chain resolves.
            var result = new Promise<PurchaseResult>(false);

            // A Google-side error is copied into the result; otherwise the negotiation outcome
            // moves on to the backend.
            SessionContext.GoogleIab.PurchaseProduct(inAppProduct.GoogleProductId)
                .Then(p => NotifyAccountSystem(p.Value, inAppProduct, SessionContext.Static.GameName, result))
                .OnError(p => result.Set(p.Error));

            return result;
        }

        /// <summary>
        /// googleAppId receives the game name from Purchase and is sent only when a cancellation is
        /// logged.
        /// </summary>
        private void NotifyAccountSystem(GoogleNegotiationResult negotiationResult, InAppProduct product, string googleAppId, Promise<PurchaseResult> result)
        {
            if (negotiationResult.Success)
            {
                //Made a successful purchase which needs to be committed to the back-end.
                SessionContext.Static.AccountSystemWebCommunication.CommitGooglePurchase(
                        SessionContext.SessionHash,
                        negotiationResult.Message,
                        negotiationResult.Signature, product.Currency, product.Price)
                    .Then(p => ConsumeIfSuccess(p.Value, product.GoogleProductId)) //Consume items that were successfully delivered (or already delivered)...
                    .Then(v => result.Set(new PurchaseResult { Code = PurchaseResultCode.Success })) //For the end-user this part is complete.
                    .OnError(p => result.Set(p.Error));
            }
            else
            {
                //Start committing the failed purchase...
                SessionContext.Static.AccountSystemWebCommunication.LogCanceledPurchase(
                        SessionContext.SessionHash,
                        product.GoogleProductId, googleAppId, product.Currency, product.Price)
                    .Then(p => result.Set(new PurchaseResult { Code = PurchaseResultCode.Failed })) //For the end-user this part is complete.
                    .OnError(p => result.Set(p.Error));
            }
        }

        public void FinalizeAll()
        {
            // Queries Google's inventory for every backend product ID and commits what Google
            // returns; nothing is returned, so callers cannot observe completion.
            GetProducts()
                .Then(p => SessionContext.GoogleIab.QueryInventory(p.Value.Select(r => r.GoogleProductId).ToList())
                .Then(q => CommitAllPurchases(q.Value, p.Value)));
        }

        private void CommitAllPurchases(IEnumerable<GoogleNegotiationResult> purchasesList, List<ProductResult> value)
        {
            // Each owned purchase is passed to PromiseUtils.Chain with a function that commits it
            // and then consumes it on success.
            PromiseUtils.Chain(purchasesList, item =>
            {
                // SingleOrDefault throws if two backend products share a Google ID; an unknown ID
                // yields null, which sends empty currency and price strings.
                ProductResult productDetails = value.SingleOrDefault(p => p.GoogleProductId == item.GoogleProductId);
                // Unlike Purchase, the price sent here is the backend's own price formatted with
                // the invariant culture, so decimal separators do not follow the device locale.
                return SessionContext.Static.AccountSystemWebCommunication.CommitGooglePurchase(
                    SessionContext.SessionHash,
                    item.Message,
                    item.Signature,
                    productDetails == null
                        ? string.Empty
                        : productDetails.Currency,
                    productDetails == null
                        ? string.Empty
                        : productDetails.Price.ToString(CultureInfo.InvariantCulture))
                .Then(p => ConsumeIfSuccess(p.Value, item.GoogleProductId));
            });
        }

        private void ConsumeIfSuccess(GooglePurchaseResult accountSystemResponse, string googleProductId)
        {
            // Success and AlreadyPurchased both mean the backend holds the purchase, so the Google
            // item is consumed; any other code skips the consume call.
            if (accountSystemResponse.Code == GooglePurchaseCode.AlreadyPurchased || accountSystemResponse.Code == GooglePurchaseCode.Success)
            {
                SessionContext.GoogleIab.ConsumeProduct(googleProductId);
            }
        }

        #region Dispose

        public void Dispose()
        {
        }

        #endregion
    }
}
