/*
 * NullDatamining implements the datamining interface by only writing each login and purchase event
 * to the info log. Nothing is sent anywhere else.
 */
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.DataMining
{
    public class NullDatamining : IPlatformSpecificDatamining
    {
        public void UserLoggedIn(string userIdentifier)
        {
            Logger.Info("User {0} logged in", userIdentifier);
        }

        public void PurchasedWithHardCurrency(string productId, int itemCount, int price)
        {
            Logger.Info("Bought product {0} with HardCurrency {1} times with a price of {2}", productId, itemCount, price);
        }

        public void PurchaseHardCurrency(string productId, int itemCount, string currency, string price)
        {
            // The price is logged as the raw string it was given, with no unit conversion.
            Logger.Info("Bought HardCurrency product {0} {1} times with a price of {2} in currency {3}", productId, itemCount, price, currency);
        }
    }
}
