/*
 * Exposes the purchase service of the account system connection given at construction. It reads
 * PurchaseService on each access instead of caching it, so it follows whatever the connection
 * currently returns.
 */
using Dalvevio.AccountSystem.Client;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;

namespace RENSAREN.Client.Metagameplay.HardCurrency
{
    public class AccountSystemInAppPurchaseServiceProvider : IInAppPurchaseServiceProvider
    {
        private readonly IAccountSystemCommunication mAccountSystem;

        public AccountSystemInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem)
        {
            mAccountSystem = accountSystem;
        }

        public IInAppPurchaseService Service
        {
            get { return mAccountSystem.PurchaseService; }
        }
    }
}
