/*
 * Gives access to the in-app purchase service through one read-only property.
 */
using Dalvevio.AccountSystem.Client;

namespace RENSAREN.Client.Interfaces.Metagameplay.HardCurrency
{
    public interface IInAppPurchaseServiceProvider
    {
        IInAppPurchaseService Service { get; }
    }
}
