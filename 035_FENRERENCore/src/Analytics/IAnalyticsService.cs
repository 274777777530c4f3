/*
 * Declares analytics calls: session start and end, keyed events with optional string parameters,
 * and purchases with the price passed as text.
 */
using System.Collections.Generic;

namespace FENREREN.Core.Analytics
{
    public interface IAnalyticsService
    {
        void StartSession();
        void PostEvent(string key, Dictionary<string, string> parameters = null);
        void InAppPurchaseEvent(string productId, int quantity, string price, string currencyType, string description="");
        void EndSession();
    }
}
