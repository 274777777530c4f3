/*
 * Reports logins and purchases. Spending hard currency takes an int price, while buying hard
 * currency passes the currency and price as strings.
 */
namespace RENSAREN.Client.Interfaces.DataMining
{
    public interface IPlatformSpecificDatamining
    {
        void UserLoggedIn(string userIdentifier);

        void PurchasedWithHardCurrency(string productId, int itemCount, int price);

        void PurchaseHardCurrency(string productId, int itemCount, string currency, string price);
    }
}
