/*
 * Tracks one in-flight store purchase under a single lock and routes the store's success, failure
 * and cancel callbacks to it. StartPurchase hands out a new Promise only when none is pending.
 * Each callback settles the current Promise and then clears it. EnterFinalizeMode sends successful
 * transactions to a supplied action instead of the Promise, and the mode lasts until the next
 * StartPurchase.
 */
using System;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class PurchaseProductHandler :  IPurchaseProductHandler
    {
        private readonly object mLock = new object();
        private readonly ILogger mLogger;
        /// <summary>
        /// Set only by EnterFinalizeMode and cleared only by StartPurchase, so it outlives the
        /// callbacks that null Promise.
        /// </summary>
        private bool mIsInFinalizeMode;
        private Action<AppleTransactionData> mAction;

        public PurchaseProductHandler(ILogger logger)
        {
            mLogger = logger;
        }

        public Promise<PurchaseProductData> Promise { get; private set; }

        public bool StartPurchase()
        {
            lock (mLock)
            {
                // Finalize mode is abandoned here, and its placeholder Promise is dropped so that
                // the check below lets the new purchase start.
                if (mIsInFinalizeMode)
                {
                    mLogger.Debug("PurchaseProductHandler.StartPurchase.mIsInFinalizeMode is true");
                    Promise = null;
                    mIsInFinalizeMode = false;
                }
                if (Promise != null)
                {
                    mLogger.Debug("PurchaseProductHandler.StartPurchase.Returns false");
                    // False means a purchase is already pending, and the caller gets no new
                    // Promise.
                    return false;
                }
                Promise = new Promise<PurchaseProductData>(false);
                mLogger.Debug("PurchaseProductHandler.StartPurchase.Returns true");
                return true;
            }
        }

        public void PurchaseSuccessful(object sender, StoreKitTransactionArgs args)
        {
            lock (mLock)
            {
                if (mIsInFinalizeMode)
                {
                    mLogger.Debug("PurchaseProductHandler.PurchaseSuccessful.mAction");
                    mAction(args.AppleTransactionData);
                }
                else
                {
                    mLogger.Debug("PurchaseProductHandler.PurchaseSuccessful.Set:{0}", args.AppleTransactionData.ProductIdentifier);
                    Promise.Set(new PurchaseProductData(args.AppleTransactionData));
                }
                // Cleared in both modes, so a following StartPurchase can succeed.
                Promise = null;
            }
        }

        public void PurchaseFailed(object sender, StoreKitPurchaseArgs args)
        {
            lock (mLock)
            {
                mLogger.Debug("PurchaseProductHandler.PurchaseCanceled.Set:{0}", args.Message);
                // Failures and cancels always settle Promise, even in finalize mode, where it is
                // the placeholder from EnterFinalizeMode.
                Promise.Set(PurchaseProductData.Failed(args));
                Promise = null;
            }
        }

        public void PurchaseCanceled(object sender, StoreKitPurchaseArgs args)
        {
            lock (mLock)
            {
                mLogger.Debug("PurchaseProductHandler.PurchaseCanceled.Set:{0}", args.Message);
                Promise.Set(PurchaseProductData.Cancelled(args));
                Promise = null;
            }
        }

        public void EnterFinalizeMode(Action<AppleTransactionData> action)
        {
            lock (mLock)
            {
                mLogger.Debug("PurchaseProductHandler.EnterFinalizeMode");
                if (Promise != null)
                {
                    // Refuses while any Promise is pending, whether from StartPurchase or from an
                    // earlier finalize mode.
                    throw new Exception("Cannot enter finalize mode");
                }
                mAction = action;
                Promise = new Promise<PurchaseProductData>();
                mIsInFinalizeMode = true;
            }
        }
    }
}
