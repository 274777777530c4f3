using System.Collections.Generic;

namespace FENREREN.Core.Analytics
{
    /// <summary>
    /// Records the game's analytics events with the Countly service.
    /// </summary>
    public class AnalyticsManager
    {
        private static AnalyticsManager sInstance;

        public static AnalyticsManager Instance
        {
            get { return sInstance ?? (sInstance = new AnalyticsManager()); }
        }

        public ICountly mCountlyService = new FENRERENCountly();

        /// <summary>
        /// One event per purchase, counted by quantity and segmented by product, price and currency.
        /// </summary>
        public void InAppPurchaseEvent(string productId, int quantity, string price, string currencyType, string description = "")
        {
            var segmentation = new Dictionary<string, string>
            {
                { "productId", productId }, { "price", price }, { "currencyType", currencyType }, { "description", description }
            };
            mCountlyService.RecordEvent("InAppPurchase", segmentation, quantity);
        }
    }
}
