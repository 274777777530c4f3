using System.Globalization;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.FENREREN;

namespace RENSAREN.Client.DataMining
{
    /// <summary>
    /// Sends login and store purchase events to the FENREREN event logger.
    /// </summary>
    public class NoPlayNoFunTracking : IPlatformSpecificDatamining
    {
        private readonly FenrerenEventLoggerFacade mFacade;

        public NoPlayNoFunTracking()
        {
            // Initialize FENREREN
            mFacade = new FenrerenEventLoggerFacade();
            // The Unity components are set up before the FENREREN module, matching the order of these
            // calls.
            mFacade.InitializeUnityComponents();
            mFacade.InitializeFenrerenModule();
        }

        public void UserLoggedIn(string userIdentifier)
        {
            mFacade.InitializeUserTracking(userIdentifier);
        }

        /// <summary>
        /// Purchases made with hard currency are not reported to this service.
        /// </summary>
        public void PurchasedWithHardCurrency(string productId, int itemCount, int price)
        {
            // Nothing
        }

        public void PurchaseHardCurrency(string productId, int itemCount, string currency, string price)
        {
            // Parse and convert microunits to units, as specified https://developers.google.com/android-publisher/api-ref/inappproducts#resource
            var unitPrice = double.Parse(price)/1000000.0;
            // The price is written with the invariant culture, so 0.99 is always sent with a dot.
            mFacade.InAppPurchaseEvent(productId, itemCount, unitPrice.ToString(CultureInfo.InvariantCulture), currency, string.Empty);
        }
    }
}
