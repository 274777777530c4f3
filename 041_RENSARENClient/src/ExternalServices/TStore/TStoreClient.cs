/*
 * Sends T-store purchase-history, product-info and payment requests through an Android Java object
 * and turns the asynchronous JSON callbacks into promises. Each request creates a fresh promise
 * kept in one field per request kind, so a callback resolves only the latest request of its kind.
 * The callback receiver routes command results to OnCommandComplete, which picks the promise by
 * the response's Method. It routes payment results to OnPurchaseComplete, which checks the result
 * code. Failures found at request time, namely a missing plugin, a nonzero error code or a
 * UnityException, fail the promise before it is returned.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using JsonFx.Json;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.ExternalServices.TStore {

    public sealed class TStoreClient : ITstoreClient
    {
        /// <summary>
        /// Each constant is both the command name sent to the plugin and the Method value that
        /// OnCommandComplete matches in the response.
        /// </summary>
        private const string PURCHASE_HISTORY_COMMAND = "request_purchase_history";
        private const string PRODUCT_INFO_COMMAND = "request_product_info";
        private string mTStoreTStoreAppId;

        private readonly AndroidJavaObject mAndroidPlugin;
        private readonly ITstoreCallbackReceiver mTStoreCallbackReceiver;

        /// <summary>
        /// Each is replaced on every request of its kind, so an earlier promise that is still
        /// pending is no longer reachable from here and stays unresolved.
        /// </summary>
        private Promise<TStoreResponse> mHistoryResultPromise;
        private Promise<TStoreResponse> mProductInfoResultPromise;
        private Promise<TStoreResponse> mRequestPaymentResultPromise;

        public TStoreClient(AndroidJavaObject androidPlugin, ITstoreCallbackReceiver tStoreCallbackReceiver, string tStoreAppId)
        {
            mAndroidPlugin = androidPlugin;
            mTStoreTStoreAppId = tStoreAppId;
            mTStoreCallbackReceiver = tStoreCallbackReceiver;
            // Wiring the receiver's actions here means that whichever client was constructed last
            // with this receiver gets the callbacks.
            mTStoreCallbackReceiver.CommandCompleteAction = OnCommandComplete;
            mTStoreCallbackReceiver.PaymentCompleteAction = OnPurchaseComplete;
        }


        /// <summary>
        /// Disposes the Java object handed in at construction, which the factory supplies as the
        /// current activity.
        /// </summary>
        public void Dispose()
        {
            if (mAndroidPlugin != null)
                mAndroidPlugin.Dispose();
        }


        public IPromise<TStoreResponse> QueryPurchaseHistory()
        {
            Logger.Info("TStoreClient.QueryPurchaseHistory(): ");

            mHistoryResultPromise = new Promise<TStoreResponse>();

            if (mAndroidPlugin == null)
            {
                mHistoryResultPromise.Set(new Exception("Android plugin not set up"));
                return mHistoryResultPromise;
            }

            try
            {
                // Request purchase history
                Logger.Info("TStoreClient.QueryPurchaseHistory(): Calling {0}", PURCHASE_HISTORY_COMMAND);
                // Sends the app id, an empty string, the command name and 0; a zero result leaves
                // the promise pending until OnCommandComplete resolves it, and any other result
                // fails it at once.
                int errorCode = mAndroidPlugin.Call<int>("CommandRequest", mTStoreTStoreAppId, string.Empty,
                    PURCHASE_HISTORY_COMMAND, 0);

                if (errorCode != 0)
                {
                    mHistoryResultPromise.Set(new Exception("request_product_infoNot started. errcode=" + errorCode));
                }
            }
            catch (UnityException exception)
            {
                mHistoryResultPromise.Set(exception);
            }

            return mHistoryResultPromise;
        }

        public IPromise<TStoreResponse> QueryProductInfo()
        {
            Logger.Info("TStoreClient.QueryProductInfo(): ");

            mProductInfoResultPromise = new Promise<TStoreResponse>();

            if (mAndroidPlugin == null)
            {
                mProductInfoResultPromise.Set(new Exception("Android plugin not set up"));
                return mProductInfoResultPromise;
            }

            try
            {
                // Request product info
                Logger.Info("TStoreClient.QueryProductInfo(): Calling {0}", PRODUCT_INFO_COMMAND);
                int errorCode = mAndroidPlugin.Call<int>("CommandRequest", mTStoreTStoreAppId, string.Empty,
                    PRODUCT_INFO_COMMAND, 0);

                if (errorCode != 0)
                {
                    mProductInfoResultPromise.Set(new Exception("request_product_infoNot started. errcode=" + errorCode));
                }
            }
            catch (UnityException exception)
            {
                mProductInfoResultPromise.Set(exception);
            }

            return mProductInfoResultPromise;
        }

        public IPromise<TStoreResponse> RequestPayment(string productName, string productId, string transactionId, string payload)
        {
            Logger.Info("TStoreClient.RequestPayment(): product: {0}, productId: {1}, transactionId: {2}, payload: {3}",
                productName, productId, transactionId, payload);

            mRequestPaymentResultPromise = new Promise<TStoreResponse>();

            if (mAndroidPlugin == null)
            {
                mRequestPaymentResultPromise.Set(new Exception("Android plugin not set up"));
                return mRequestPaymentResultPromise;
            }

            try
            {
                // Request payment
                mAndroidPlugin.Call<int>("PaymentRequest", mTStoreTStoreAppId, productId, productName, transactionId, payload);
            }
            catch (UnityException exception)
            {
                mRequestPaymentResultPromise.Set(exception);
            }

            return mRequestPaymentResultPromise;
        }

        private void OnCommandComplete(string strParam)
        {
			var response = new JsonReader(strParam).Deserialize<TStoreResponse>();
            // A command result that cannot be parsed cannot be matched to a request, so both
            // command promises are failed with the raw string as the message.
            if (response == null)
            {
                Logger.Error("TStoreClient.OnCommandComplete(): Can's parse data object");
                mHistoryResultPromise.Set(new Exception(strParam));
                mProductInfoResultPromise.Set(new Exception(strParam));
                return;
            }

            switch (response.Method)
            {
                case PURCHASE_HISTORY_COMMAND:
                    Debug.Log(strParam);
                    mHistoryResultPromise.Set(response);
                    break;
                case PRODUCT_INFO_COMMAND:
                    mProductInfoResultPromise.Set(response);
                    break;
                // A response with any other Method is only logged, and no promise is resolved.
                default:
                    Logger.Error("TStoreClient.OnCommandComplete(): Unknown response from t-store o_O");
                    break;
            }
        }

        private void OnPurchaseComplete(string strParam)
        {
			var response = new JsonReader(strParam).Deserialize<TStoreResponse>();
            if (response == null)
            {
                Logger.Info("TStoreClient.OnPurchaseComplete(): Can's parse data object");
                mRequestPaymentResultPromise.Set(new Exception(strParam));
                return;
            }

            // Only the code "0000" resolves the payment promise with the response; any other code
            // fails it with an exception carrying Result.Message.
            if (response.Result.Code != "0000")
            {
                Logger.Info("TStoreClient.OnPurchaseComplete(): Tstore failed with code " + response.Result.Code);
                mRequestPaymentResultPromise.Set(new Exception(response.Result.Message));
            }
            else
            {
                Logger.Info("TStoreClient.OnPurchaseComplete(): Tstore success");
                mRequestPaymentResultPromise.Set(response);
            }
        }

        /// <summary>
        /// Deserializes a JSON string into a TStoreResponse the same way both callbacks do inline.
        /// </summary>
        private TStoreResponse ParseResponse(string source)
        {
            return new JsonReader(source).Deserialize<TStoreResponse>();
        }
    }
}
