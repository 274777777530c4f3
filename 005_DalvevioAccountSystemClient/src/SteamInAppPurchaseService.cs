/*
 * Runs Steam in-app purchases through the account-system server. The constructor subscribes to
 * Steam's microtransaction authorization callback. Purchase asks the server to start a purchase
 * and returns a promise that only an init error or that callback settles. The callback finalizes
 * the order with the user's authorized flag. All calls share one mPurchasePromise field, so each
 * callback settles the promise from the latest Purchase.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using System.Globalization;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class SteamInAppPurchaseService : IInAppPurchaseService, IDisposable
    {
        /// <summary>
        /// Kept until Dispose, which ends the callback subscription.
        /// </summary>
        private IDisposable mSubscription;
        private Promise<PurchaseResult> mPurchasePromise;

        internal SessionContext SessionContext { get; private set; }

        internal SteamInAppPurchaseService(SessionContext sessionContext)
        {
            SessionContext = sessionContext;

            mSubscription = SessionContext.DalvevioSteamworks
                .SubscribeForUserMicroTxnAuthorizationResponse(OnUserMicroTxnAuthorizationResponse);
        }

        public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
        {
            // Id and SteamProductId both take the server's ProductId. Price uses the invariant
            // culture, so it keeps a decimal point whatever the device locale.
            return SessionContext.Static.AccountSystemWebCommunication
                .GetProducts(SessionContext.SessionHash, SessionContext.Static.GameName, Interfaces.Platform.Steam)
                .ForwardTo(l =>
                    new ReadOnlyCollection<IInAppProduct>(
                        l.Select(x => new InAppProduct
                        {
                            CliffChips = x.CliffChips,
                            Description = x.Description,
                            Id = x.ProductId,
                            Name = x.Name,
                            Price = x.Price.ToString(CultureInfo.InvariantCulture),
                            FormattedPrice = x.FormattedPrice,
                            SteamProductId = x.ProductId,
                            Currency = x.Currency
                        }).Cast<IInAppProduct>().ToList()));
        }

        public IPromise<PurchaseResult> Purchase(IInAppProduct product)
        {
            if (product == null)
            {
                throw new ArgumentException("product");
            }

            // Replaces any earlier pending promise. Success comes from the authorization callback,
            // not from this init call.
            mPurchasePromise = new Promise<PurchaseResult>(false);
            // product must be an InAppProduct, such as those from GetProductList, or the cast
            // throws.
            SessionContext.Static.AccountSystemWebCommunication.InitializeSteamPurchase(
                                    SessionContext.SessionHash,
                                    SessionContext.DalvevioSteamworks.SteamId,
                                    ((InAppProduct) product).SteamProductId)
                .OnError(p => mPurchasePromise.Set(p.Error));
            return mPurchasePromise;
        }

        internal void OnUserMicroTxnAuthorizationResponse(SteamMicroTxnAuthorizationResponse authorizationResponse)
        {
            // Authorized is read as a flag: 0 finalizes as declined and resolves Unauthorized, and
            // any other value resolves Success.
            SessionContext.Static.AccountSystemWebCommunication.FinalizeSteamPurchase(
                    SessionContext.SessionHash, 
                    authorizationResponse.OrderId, 
                    authorizationResponse.Authorized != 0)
                .Then(
                    p => mPurchasePromise.Set(new PurchaseResult
                    {
                        Code = authorizationResponse.Authorized != 0 ? PurchaseResultCode.Success : PurchaseResultCode.Unauthorized
                    }))
                .OnError(p => mPurchasePromise.Set(p.Error));
        }

        public void FinalizeAll()
        {
            // The returned promise is not observed here.
            SessionContext.Static.AccountSystemWebCommunication
                .FinalizeAll(SessionContext.SessionHash, SessionContext.DalvevioSteamworks.SteamId);
        }

        public void Dispose()
        {
            // The null check makes repeated Dispose calls do nothing.
            if (mSubscription != null)
            {
                mSubscription.Dispose();
                mSubscription = null;
            }
        }
    }
}
