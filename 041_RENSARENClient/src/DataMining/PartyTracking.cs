/*
 * PartyTracking reports logins and hard-currency purchases to Partytrack. The constructor starts
 * Partytrack with the configured app id and key.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;

namespace RENSAREN.Client.DataMining
{
    public class PartyTracking : IPlatformSpecificDatamining
    {
        public PartyTracking(PartyTrackConfiguration config)
        {
            // int.Parse throws FormatException if the app id is not a whole number, so the
            // constructor fails.
            Partytrack.start(int.Parse(config.PartyTrackAppId), config.PartyTrackAppKey);
        }

        public void UserLoggedIn(string userIdentifier)
        {
            Partytrack.setConfigure(Partytrack.ClientID, userIdentifier);
        }

        /// <summary>
        /// Purchases paid with hard currency are not reported.
        /// </summary>
        public void PurchasedWithHardCurrency(string productId, int itemCount, int price)
        {
            // Nothing
        }

        public void PurchaseHardCurrency(string productId, int itemCount, string currency, string price)
        {
            var convertedPrice = double.Parse(price);
            // The string is divided by one million; for example, "4990000" becomes 4.99.
            convertedPrice = double.Parse(price) / 1000000.0;
            Partytrack.sendPayment(productId, itemCount, currency, convertedPrice);
        }
    }
}
