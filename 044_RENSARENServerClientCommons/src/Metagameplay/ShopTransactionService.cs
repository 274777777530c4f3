/*
 * Runs shop purchases of ships, characters, skins, shells, master images and shell packages, paid
 * in soft or hard currency, and reports each result through a promise. Every public Buy method
 * passes DoBuy the item's shop service, an apply callback and getters that choose the price and
 * discount fields. DoBuy waits for the shop's item list, finds the item by identifier, refuses it
 * if a required achievement is unclaimed, then runs the callback. Soft-currency callbacks charge
 * and resolve at once; hard-currency callbacks wait for the controller's promise. On success they
 * report to the feedback service and resolve with the identifier or, for packages, the redeemed
 * shell ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    /// <summary>
    /// Holds no state beyond the injected services, so concurrent purchases only share those
    /// services and each has its own result promise.
    /// </summary>
    public class ShopTransactionService : IShopTransactionService
    {
        private readonly IMetaGameplayController mMetaGameplayController;
        private readonly IAetherShellPackageProcessor mShellPackageProcessor;
        /// <summary>
        /// Lists shell packages; the shells a package contains come from mShellPackageProcessor,
        /// not from this service.
        /// </summary>
        private readonly IItemShopService mShellPackageShopService;
        private readonly IItemShopService mShellShopService;
        private readonly IItemShopService mShipShopService;
        private readonly IItemShopService mCharacterShopService;
        private readonly IItemShopService mSkinShopService;
        /// <summary>
        /// Consulted only to check whether a shop item's required achievement has been claimed
        /// before any charge is made.
        /// </summary>
        private readonly IAchievementServiceAdapter mAchievementService;
        private readonly IItemShopService mMasterImageShopService;
        /// <summary>
        /// Told about each successful purchase, with the identifier cast to long, the price, the
        /// discount and whether soft currency was used.
        /// </summary>
        private readonly IMetaGameplayFeedback mMetaGameplayFeedback;
        private readonly IStaticData mStaticData;

        /// <summary>
        /// Seven parameters share the type IItemShopService, and their order differs from the field
        /// order, with skin and shell last, so swapped arguments still compile and route purchases
        /// to the wrong shop.
        /// </summary>
        public ShopTransactionService(IMetaGameplayController metaGameplayController,
                                      IAetherShellPackageProcessor shellPackageProcessor,
                                      IItemShopService shellPackageShopService,
                                      IItemShopService shipShopService,
                                      IItemShopService characterShopService,
                                      IAchievementServiceAdapter achievementService,
                                      IItemShopService masterImageShopService,
                                      IMetaGameplayFeedback metaGameplayFeedback,
                                      IStaticData staticData,
                                      IItemShopService skinShopService,
                                      IItemShopService shellShopService )
        {
            mMetaGameplayController = metaGameplayController;
            mShellPackageProcessor = shellPackageProcessor;
            mShellPackageShopService = shellPackageShopService;
            mShipShopService = shipShopService;
            mCharacterShopService = characterShopService;
            mAchievementService = achievementService;
            mMasterImageShopService = masterImageShopService;
            mMetaGameplayFeedback = metaGameplayFeedback;
            mStaticData = staticData;
            mSkinShopService = skinShopService;
            mShellShopService = shellShopService;
        }

        public IPromise<ulong> BuyShipWithSoftCurrency(string id)
        {
            // The getters choose which ShopItem price and discount reach the apply callback; here
            // the soft-currency pair goes to the ship callback.
            return DoBuy<ulong>(id, mShipShopService, ApplyShipTransactionWithSoftCurrency,
                               shopItem => shopItem.SoftCurrencyPrice,
                               shopItem => shopItem.SoftCurrencyDiscount);
        }

        public IPromise<ulong> BuyShipWithHardCurrency(string id)
        {
            return DoBuy<ulong>(id, mShipShopService, ApplyShipTransactionWithHardCurrency,
                               shopItem => shopItem.HardCurrencyPrice,
                               shopItem => shopItem.HardCurrencyDiscount);
        }

        public IPromise<ulong> BuyCharacterWithSoftCurrency( string id )
        {
            return DoBuy<ulong>(id, mCharacterShopService, ApplyCharacterTransactionWithSoftCurrency,
                               shopItem => shopItem.SoftCurrencyPrice,
                               shopItem => shopItem.SoftCurrencyDiscount);
        }

        public IPromise<ulong> BuyCharacterWithHardCurrency( string id )
        {
            return DoBuy<ulong>(id, mCharacterShopService, ApplyCharacterTransactionWithHardCurrency,
                               shopItem => shopItem.HardCurrencyPrice,
                               shopItem => shopItem.HardCurrencyDiscount);
        }

        public IPromise<ulong> BuyCharacterWithHardCurrencyDismissalDiscount(string id)
        {
            // Uses the same apply callback as an ordinary hard-currency character purchase; only
            // the price and discount fields read from the shop item differ.
            return DoBuy<ulong>(id, mCharacterShopService, ApplyCharacterTransactionWithHardCurrency,
                               shopItem => shopItem.DismissalHardCurrencyPrice,
                               shopItem => shopItem.DismissalHardCurrencyDiscount);
        }

        public IPromise<ulong> BuySkinWithSoftCurrency( string id )
        {
            return DoBuy<ulong>(id, mSkinShopService, ApplySkinTransactionWithSoftCurrency,
                shopItem => shopItem.SoftCurrencyPrice,
                shopItem => shopItem.SoftCurrencyDiscount );
        }

        /// <summary>
        /// The identifier string must parse as a ulong; a FormatException or OverflowException
        /// thrown here is caught in PerformBuyTransactionFor and fails the promise.
        /// </summary>
        void ApplySkinTransactionWithSoftCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse( id );
            // The return value is not used, so the charge is treated as done when the call
            // returns; if it throws, the catch in PerformBuyTransactionFor fails the promise and
            // no feedback is sent.
            mMetaGameplayController.BuyItemWithSoftCurrency( identifier, price );
            ApplySkinTransaction( identifier, price, discount, true, sync );
        }

        public IPromise<ulong> BuySkinWithHardCurrency( string id )
        {
            return DoBuy<ulong>( id, mSkinShopService, ApplySkinTransactionWithHardCurrency,
                shopItem => shopItem.HardCurrencyPrice,
                shopItem => shopItem.HardCurrencyDiscount );
        }

        public IPromise<ulong> BuyShellWithSoftCurrency( string id )
        {
            return DoBuy<ulong>( id, mShellShopService, ApplyShellTransactionWithSoftCurrency,
                shopItem => shopItem.SoftCurrencyPrice,
                shopItem => shopItem.SoftCurrencyDiscount );
        }

        void ApplyShellTransactionWithSoftCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse( id );
            mMetaGameplayController.BuyItemWithSoftCurrency( identifier, price );
            ApplyShellTransaction( identifier, price, discount, true, sync );
        }

        public IPromise<ulong> BuyShellWithHardCurrency( string id )
        {
            return DoBuy<ulong>( id, mShellShopService, ApplyShellTransactionWithHardCurrency,
                shopItem => shopItem.HardCurrencyPrice,
                shopItem => shopItem.HardCurrencyDiscount );
        }

        /// <summary>
        /// Unlike the soft path, feedback and resolution run only after the controller's promise
        /// succeeds, and its error is forwarded into sync.
        /// </summary>
        void ApplyShellTransactionWithHardCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse( id );

            // The reason text takes the name from the Activities table, looked up with the
            // identifier narrowed to int; a failing lookup throws before any charge and fails the
            // promise through the catch.
            var buyReason = String.Format( "Bought {0} with id {1}", mStaticData.PresentationData.Activities( (int)identifier ).InternalName, id );
            // The success flag passed on is false, marking hard currency; for id "7" the promise
            // resolves with 7 once the controller confirms.
            mMetaGameplayController.BuyItemWithHardCurrency( identifier, price, buyReason)
                                   .Then(p => ApplyShellTransaction(identifier, price, discount, false, sync))
                                   .OnError(p => sync.Set(p.Error));
        }

        void ApplySkinTransactionWithHardCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse( id );

            var buyReason = String.Format( "Bought {0} with id {1}", mStaticData.PresentationData.Skins( identifier ).InternalName, id );
            mMetaGameplayController.BuyItemWithHardCurrency( identifier, price, buyReason )
                                   .Then( p => ApplySkinTransaction( identifier, price, discount, false, sync ) )
                                   .OnError( p => sync.Set( p.Error ) );
        }

        /// <summary>
        /// Finishes a skin purchase: feedback first, then sync is resolved with the same identifier
        /// the caller passed in parsed form.
        /// </summary>
        void ApplySkinTransaction( ulong id, long price, float discount, bool isSoftCurrency, Promise<ulong> sync )
        {
            mMetaGameplayFeedback.SkinBought( ( long )id, price, discount, isSoftCurrency );
            sync.Set( id );
        }

        /// <summary>
        /// Shared by both shell currency paths; the bool is the only thing that tells feedback
        /// which currency was spent.
        /// </summary>
        void ApplyShellTransaction( ulong id, long price, float discount, bool isSoftCurrency, Promise<ulong> sync )
        {
            mMetaGameplayFeedback.ShellBought( ( long ) id, price, discount, isSoftCurrency );
            sync.Set( id );
        }
        public IPromise<ulong> BuyMasterImageWithSoftCurrency(string id)
        {
            return DoBuy<ulong>(id, mMasterImageShopService, ApplyMasterImageTransactionWithSoftCurrency,
                               shopItem => shopItem.SoftCurrencyPrice,
                               shopItem => shopItem.SoftCurrencyDiscount);
        }

        public IPromise<ulong> BuyMasterImageWithHardCurrency(string id)
        {
            return DoBuy<ulong>(id, mMasterImageShopService, ApplyMasterImageTransactionWithHardCurrency,
                               shopItem => shopItem.HardCurrencyPrice,
                               shopItem => shopItem.HardCurrencyDiscount);
        }

        /// <summary>
        /// Resolves with the ids of every shell in the package rather than with the package
        /// identifier.
        /// </summary>
        public IPromise<IEnumerable<ulong>> BuyShellPackageWithSoftCurrency(string id)
        {
            return DoBuy<IEnumerable<ulong>>(id, mShellPackageShopService, ApplyShellPackageTransactionWithSoftCurrency,
                                             shopItem => shopItem.SoftCurrencyPrice,
                                             shopItem => shopItem.SoftCurrencyDiscount);
        }

        public IPromise<IEnumerable<ulong>> BuyShellPackageWithHardCurrency(string id)
        {
            return DoBuy<IEnumerable<ulong>>(id, mShellPackageShopService, ApplyShellPackageTransactionWithHardCurrency,
                                             shopItem => shopItem.HardCurrencyPrice,
                                             shopItem => shopItem.HardCurrencyDiscount);
        }

        /**
        *    Template method
        *    Drives the process of buying shop items
        */
        IPromise<T> DoBuy<T>(string id,
                             IItemShopService shopService,
                             Action<string, long, float, Promise<T>> applyTransaction,
                             Func<ShopItem, long> getterPrice,
                             Func<ShopItem, float> getterDiscount)
        {
            // One promise per purchase: it is returned at once and later gets either the result or
            // an error from any stage below.
            var sync = new Promise<T>();
            // The callback receives the settled items promise and reads its Value, so item lookup
            // happens only after the shop list has loaded.
            shopService.Items.Then(shop => PerformBuyTransactionFor(shop, getterPrice, getterDiscount, id, sync,
                                    ( price, discount ) => applyTransaction( id, price, discount, sync )));
            // A failure to load the shop list fails the purchase without touching currency or
            // feedback.
            shopService.Items.OnError(p => sync.Set(p.Error));
            return sync;
        }

        /// <summary>
        /// Checks run in order: item lookup, achievement check, then the transaction; an early
        /// failure sets the error and stops.
        /// </summary>
        void PerformBuyTransactionFor<T>(IPromise<IEnumerable<ShopItem>> items, Func<ShopItem, long> getterPrice, Func<ShopItem, float> getterDiscount, string id, Promise<T> sync, Action<long, float> transaction )
        {
            // Single needs exactly one item whose Identifier equals id; zero or several matches
            // throw here, before the try below.
            var itemToBuy = items.Value.Single(i => i.Identifier == id);
            var requiredAchievement = itemToBuy.RequiredAchievement;
            // Items with no RequiredAchievement skip the check; otherwise the achievement's
            // ServiceId must already be claimed.
            if (requiredAchievement != null && !mAchievementService.HasClaimedAchievementWithServiceId(requiredAchievement.ServiceId))
            {
                sync.Set(new ArgumentException(String.Format("Shop item {0} could not be bought because achievement with serviceId {1} has been not fullfilled", id, requiredAchievement.ServiceId)));
                return;
            }

            // Covers only exceptions thrown synchronously by the transaction, such as parsing,
            // static data lookups and soft-currency charges; later hard-currency errors arrive
            // through OnError.
            try {
                transaction( getterPrice( itemToBuy ), getterDiscount( itemToBuy ));
            } catch ( Exception e ) {
                sync.Set( e );
            }
        }

        /// <summary>
        /// Example: BuyShipWithSoftCurrency("42") charges SoftCurrencyPrice for 42, reports
        /// ShipBought(42, price, discount, true) and resolves with 42.
        /// </summary>
        void ApplyShipTransactionWithSoftCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse(id);
            mMetaGameplayController.BuyItemWithSoftCurrency(identifier, price);
            ApplyShipTransaction(identifier, price, discount, true, sync);
        }

        void ApplyShipTransactionWithHardCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse(id);

            // Ships take their reason name from the Agents table, the same table the character
            // path uses, indexed by the identifier narrowed to int.
            var buyReason = String.Format("Bought {0} with id {1}", mStaticData.PresentationData.Agents((int)identifier).InternalName, id);
            mMetaGameplayController.BuyItemWithHardCurrency(identifier, price, buyReason)
                                   .Then(p => ApplyShipTransaction(identifier, price, discount, false, sync))
                                   .OnError(p => sync.Set(p.Error));
        }

        /// <summary>
        /// Completes a ship purchase for either currency; sync is set here and nowhere else on the
        /// success path.
        /// </summary>
        void ApplyShipTransaction( ulong id, long price, float discount, bool isSoftCurrency, Promise<ulong> sync )
        {
            mMetaGameplayFeedback.ShipBought( ( long) id, price, discount, isSoftCurrency );
            sync.Set(id);
        }

        /// <summary>
        /// The lambda hands the already redeemed shell list and price to the controller and returns
        /// its promise, so success is awaited like the hard path.
        /// </summary>
        void ApplyShellPackageTransactionWithSoftCurrency(string id, long price, float discount, Promise<IEnumerable<ulong>> sync)
        {
            ApplyShellPackageTransaction(id, price, discount, true, sync,
                                         (packageId, shellsInPackage, softCurrencyPrice) =>
                                                {
                                                    var purchase = mMetaGameplayController.BuyShellsWithSoftCurrency(shellsInPackage, softCurrencyPrice);
                                                    return purchase;
                                                });
        }

        void ApplyShellPackageTransactionWithHardCurrency(string id, long price, float discount, Promise<IEnumerable<ulong>> sync)
        {
            // The package id is parsed here as well as inside ApplyShellPackageTransaction; a bad
            // id or a missing dictionary key throws before any charge and is caught upstream.
            var buyReason = String.Format("Bought {0} with id {1}", mStaticData.StaticMetagameplayData.AetherShellPackages[ulong.Parse(id)].InternalName, id);
            ApplyShellPackageTransaction(id, price, discount, false, sync,
                                         (packageId, shellsInPackage, hardCurrencyPrice)
                                            => mMetaGameplayController.BuyShellsWithHardCurrency(shellsInPackage, hardCurrencyPrice, buyReason ));
        }

        /// <summary>
        /// Shared by both package currencies; the passed-in buy function is the only part that
        /// differs between them.
        /// </summary>
        void ApplyShellPackageTransaction(string id, long price, float discount, bool isSoftCurrency, 
                                                Promise<IEnumerable<ulong>> sync,
                                                Func<ulong, IEnumerable<ulong>, long, IPromise<Nothing>> metaGameplayControllerBuy )
        {
            var identifier = ulong.Parse(id);
            // ToList runs the redemption once, before the purchase call, so the same list is
            // charged for, reported and returned.
            var shells = mShellPackageProcessor.RedeemPackage(identifier).ToList();
            // Whatever the buy promise yields is replaced by the mapping result, so sync resolves
            // with the shell ids once the purchase succeeds.
            metaGameplayControllerBuy(identifier, shells, price)
                .ForwardTo(sync, p =>
                               {
                                   // Feedback is sent only inside the success mapping, so a failed
                                   // purchase produces no ShellPackageBought report.
                                   mMetaGameplayFeedback.ShellPackageBought((long) identifier, price, discount, isSoftCurrency);
                                   return shells;
                               });
        }

        void ApplyCharacterTransactionWithSoftCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse(id);
            mMetaGameplayController.BuyItemWithSoftCurrency( identifier, price );
            ApplyCharacterTransaction( identifier, price, discount, true, sync );
        }

        void ApplyCharacterTransactionWithHardCurrency( string id, long price, float discount, Promise<ulong> sync )
        {
            var identifier = ulong.Parse(id);

            // Shares the Agents table with ships for the reason name, again narrowing the ulong
            // identifier to int.
            var buyReason = String.Format("Bought {0} with id {1}", mStaticData.PresentationData.Agents((int)identifier).InternalName, id);
            mMetaGameplayController.BuyItemWithHardCurrency(identifier, price, buyReason)
                                   .Then(p => ApplyCharacterTransaction(identifier, price, discount, false, sync))
                                   .OnError(p => sync.Set(p.Error));
        }

        /// <summary>
        /// Same finishing steps as the other item kinds: report CharacterBought with the long-cast
        /// id, then resolve with the id.
        /// </summary>
        void ApplyCharacterTransaction( ulong id, long price, float discount, bool isSoftCurrency, Promise<ulong> sync )
        {
            mMetaGameplayFeedback.CharacterBought( ( long )id, price, discount, isSoftCurrency );
            sync.Set( id );
        }

        void ApplyMasterImageTransactionWithSoftCurrency(string id, long price, float discount, Promise<ulong> sync)
        {
            var identifier = ulong.Parse(id);
            mMetaGameplayController.BuyItemWithSoftCurrency(identifier, price);
            ApplyMasterImageTransaction(identifier, price, discount, true, sync);
        }

        /// <summary>
        /// Master images are named through the StaticMetagameplayData dictionary keyed by ulong,
        /// not through PresentationData.
        /// </summary>
        void ApplyMasterImageTransactionWithHardCurrency(string id, long price, float discount, Promise<ulong> sync)
        {
            var identifier = ulong.Parse(id);

            // A missing key in MasterImages throws before the controller is called, so nothing is
            // charged and the catch in PerformBuyTransactionFor fails the promise.
            var buyReason = String.Format("Bought {0} with id {1}", mStaticData.StaticMetagameplayData.MasterImages[identifier].InternalName, id);
            mMetaGameplayController.BuyItemWithHardCurrency(identifier, price, buyReason)
                                   .Then(p => ApplyMasterImageTransaction(identifier, price, discount, false, sync))
                                   .OnError(p => sync.Set(p.Error));
        }

        /// <summary>
        /// Last step for both master image currencies: feedback, then the caller's promise resolves
        /// with the identifier.
        /// </summary>
        void ApplyMasterImageTransaction(ulong id, long price, float discount, bool isSoftCurrency, Promise<ulong> sync)
        {
            mMetaGameplayFeedback.MasterImageBought((long)id, price, discount, isSoftCurrency);
            sync.Set(id);
        }
    }
}
