/*
 * Merges concurrent product-list requests into one store request. The first StartOrAttach creates
 * a shared Promise and returns true, which tells the caller to start the request. Later callers
 * attach their own promises and get false. ProductListReceived settles the shared Promise, which
 * passes the list to each attached promise, and then clears the state so the next call starts a
 * new request.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    public sealed class RequestProductDataHandler : IRequestProductDataHandler
    {
        private readonly object mLock = new object();
        private readonly ILogger mLogger;

        public RequestProductDataHandler(ILogger logger)
        {
            mLogger = logger;
        }

        internal List<Promise<List<AppleProduct>>> Leaves { get; set; }

        public Promise<List<AppleProduct>> Promise { get; internal set; }

        public bool StartOrAttach(Promise<List<AppleProduct>> promise)
        {
            lock (mLock)
            {
                var startNewRequest = false;
                mLogger.Debug("RequestProductDataHandler.StartOrAttach");

                if (Promise == null)
                {
                    Leaves = new List<Promise<List<AppleProduct>>>();

                    Promise = new Promise<List<AppleProduct>>(false);

                    // On error, the shared Promise passes the same error to each attached promise
                    // in Leaves.
                    Promise.OnError(x => 
                        Leaves.Apply(leave => leave.Set(x.Error))
                    );

                    mLogger.Debug("RequestProductDataHandler.NeedToStartNewRequest=true");

                    startNewRequest = true;
                }

                Leaves.Add(promise);

                // Every caller, first or later, is added to Leaves and also receives the shared
                // Promise's value.
                Promise.Then(x => { promise.Set(x.Value); });

                return startNewRequest;
            }
        }

        public void ProductListReceived(object sender, StoreKitProductArgs e)
        {
            lock (mLock)
            {
                mLogger.Debug("RequestProductDataHandler.ProductListReceived.Set: {0}", string.Join(",", e.Products.Select(x=>x.ProductIdentifier).ToArray()));
                Promise.Set(e.Products);
                // Nulling both lets the next StartOrAttach open a new request.
                Promise = null;
                Leaves = null;
            }
        }
    }
}
