/*
 * Declares shop purchases keyed by a string id, each returning a promise: single purchases resolve
 * to one ulong, shell packages to a sequence of ulongs. Ships, characters, master images, skins
 * and shells can be bought with soft or hard currency, and characters also with a dismissal
 * discount in hard currency.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Container for server-side buy interactions.
    /// </summary>
    public interface IShopTransactionService
    {
        IPromise<ulong> BuyShipWithSoftCurrency(string id);
        IPromise<IEnumerable<ulong>> BuyShellPackageWithSoftCurrency(string id);
        IPromise<ulong> BuyCharacterWithSoftCurrency(string id);
        IPromise<ulong> BuyMasterImageWithSoftCurrency(string id);

        IPromise<ulong> BuyShipWithHardCurrency(string id);
        IPromise<IEnumerable<ulong>> BuyShellPackageWithHardCurrency(string id);
        IPromise<ulong> BuyCharacterWithHardCurrency(string id);
        IPromise<ulong> BuyMasterImageWithHardCurrency(string id);
        IPromise<ulong> BuyCharacterWithHardCurrencyDismissalDiscount(string id);

        IPromise<ulong> BuySkinWithSoftCurrency(string id);
        IPromise<ulong> BuySkinWithHardCurrency(string id);

	    IPromise<ulong> BuyShellWithSoftCurrency(string id);
	    IPromise<ulong> BuyShellWithHardCurrency(string id);
    }
}
