using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.FENREREN
{
    /// <summary>
    /// Front of the FENREREN SDK for the client's tracking: the SDK's calls go to a
    /// FenrerenUnityMessageReceiver on a game object of its own, which this facade creates and then
    /// calls with the message layout the receiver expects.
    /// </summary>
    public class FenrerenEventLoggerFacade
    {
        private FenrerenUnityMessageReceiver mReceiver;

        /// <summary>
        /// Must run before any other call, since all of them go through the receiver created here.
        /// </summary>
        public void InitializeUnityComponents()
        {
            var receiverObject = new GameObject("FenrerenUnityMessageReceiver");
            mReceiver = receiverObject.AddComponent<FenrerenUnityMessageReceiver>();
        }

        public void InitializeFenrerenModule()
        {
            mReceiver.InitializeFenrerenModule();
        }

        public void InitializeUserTracking(string userIdentifier)
        {
            mReceiver.InitializeUserTracking(userIdentifier);
        }

        /// <summary>
        /// The receiver reads the purchase from a dictionary with these keys; the quantity stays an
        /// int, as the receiver unboxes it.
        /// </summary>
        public void InAppPurchaseEvent(string productId, int quantity, string price, string currencyType, string description)
        {
            var eventData = new Dictionary<string, object>
            {
                { "productId", productId },
                { "quantity", quantity },
                { "price", price },
                { "currencyType", currencyType },
                { "description", description }
            };
            mReceiver.InAppPurchaseEvent(eventData);
        }
    }
}
