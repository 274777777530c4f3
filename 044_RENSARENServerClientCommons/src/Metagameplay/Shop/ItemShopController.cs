/*
 * Builds shop item lists for a named catalogue by chaining promises from the catalogue proxy.
 * GetItemsForCatalogue hands back an empty promise at once, then waits for the catalogue list,
 * picks the catalogue whose name matches, requests its entries and sets the promise with the
 * converted items. Each entry becomes a ShopItem whose prices, original prices, summed discounts,
 * badges, sort order, required achievement and dismissal discount come from the entry's price
 * maps, applied discounts and string special properties. Rotation requests go straight to the
 * proxy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Shop.Clients.Game;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;

namespace RENSAREN.ServerClientCommons.Metagameplay.Shop
{
    public class ItemShopController : IItemShopController
    {
        /// <summary>
        /// Currency keys used both to look up Prices and OriginalPrices and to filter
        /// DiscountsApplied by their Currency field.
        /// </summary>
        private const String CURRENCY_HARD = "HardCurrency";
        private const String CURRENCY_SOFT = "SoftCurrency";

        private readonly ICatalogueServiceProxyContainment mCatalogueServiceProxyContainment;
        private readonly AchievementContainer mAchievements;

        public ItemShopController(
           ICatalogueServiceProxyContainment catalogueServiceProxyContainment,
           AchievementContainer achievements)
        {
            mCatalogueServiceProxyContainment = catalogueServiceProxyContainment;
            mAchievements = achievements;
        }

        /// <summary>
        /// The promise is returned before any loading; it is set only after both the catalogue list
        /// and the catalogue's entries have arrived.
        /// </summary>
        public IPromise<IEnumerable<ShopItem>> GetItemsForCatalogue(String catalogueName)
        {
            Promise<IEnumerable<ShopItem>> resultingShopItemsPromise = new Promise<IEnumerable<ShopItem>>();
            LoadItemsFromCatalogue(catalogueName, resultingShopItemsPromise);
            return resultingShopItemsPromise;
        }

        public IPromise<RotationInformationDto> GetRotationFor(
            String catalogueName,
            String rotationIdentifier,
            String accountHash,
            IEnumerable<String> excludedItems)
        {
            return mCatalogueServiceProxyContainment.GetRotationFor(catalogueName, rotationIdentifier, accountHash, excludedItems);
        }

        private void LoadItemsFromCatalogue(String catalogueName, Promise<IEnumerable<ShopItem>> items)
        {
            mCatalogueServiceProxyContainment.Catalogues.Then(promise => OnCatalogueLoaded(promise, catalogueName, items));
        }

        /// <summary>
        /// The name must match exactly one catalogue: duplicates throw ItemShopException and no
        /// match throws InvalidOperationException, so the SingleOrDefault below always finds one.
        /// </summary>
        private void OnCatalogueLoaded(IPromise<IEnumerable<CatalogueDescriptionDto>> cataloguePromise, String catalogueName, Promise<IEnumerable<ShopItem>> resultingPromise)
        {
            if (cataloguePromise.Value.Count(c => c.Name == catalogueName) > 1)
            { throw new ItemShopException(String.Format("Two catalogues with same name found : {0}", catalogueName)); }

            if (cataloguePromise.Value.Count(c => c.Name == catalogueName) < 1)
            { throw new InvalidOperationException(String.Format("No catalogues with name {0} found", catalogueName)); }

            CatalogueDescriptionDto expectedCatalogue = cataloguePromise.Value.SingleOrDefault(c => c.Name == catalogueName);

            mCatalogueServiceProxyContainment.GetItemsFrom(expectedCatalogue)
                .Then(promise => resultingPromise.Set(ConvertToShopItems(promise.Value)));
        }

        private IEnumerable<ShopItem> ConvertToShopItems(IEnumerable<CatalogueEntryDto> entries)
        {
            // Select is lazy, so CreateShopItem runs again, building new items and logging again,
            // each time the result is enumerated.
            return entries.Select(CreateShopItem);
        }

        private ShopItem CreateShopItem(CatalogueEntryDto i)
        {
            var item = new ShopItem { Identifier = i.Identifier };

            long value;
            // A currency missing from Prices leaves that currency's price fields untouched.
            // Without an original price the original equals the current one, e.g. HardCurrency 100
            // and no OriginalPrices entry gives an original of 100.
            if (i.Prices.TryGetValue(CURRENCY_HARD, out value))
            {
                item.HardCurrencyPrice = value;
                if (i.OriginalPrices != null && i.OriginalPrices.TryGetValue(CURRENCY_HARD, out value))
                { item.HardCurrencyOriginalPrice = value; } 
                else
                { item.HardCurrencyOriginalPrice = item.HardCurrencyPrice; }
            }
            if (i.Prices.TryGetValue(CURRENCY_SOFT, out value))
            {
                item.SoftCurrencyPrice = value;
                if (i.OriginalPrices != null && i.OriginalPrices.TryGetValue(CURRENCY_SOFT, out value))
                { item.SoftCurrencyOriginalPrice = value; }
                else
                { item.SoftCurrencyOriginalPrice = item.SoftCurrencyPrice; }
            }

            //Default Discount
            item.DismissalHardCurrencyDiscount = 1f;
            // Without a DismissalHardCurrencyDiscount property the dismissal price is the current
            // hard price, not one derived from the original price.
            item.DismissalHardCurrencyPrice = item.HardCurrencyPrice;
            // Discounts of one currency are added, e.g. two soft discounts of 0.1 and 0.2 give
            // about 0.3.
            item.SoftCurrencyDiscount =
                i.DiscountsApplied
                    .Where(d => d.Currency == CURRENCY_SOFT)
                    .SumAotCompatible(d => (float)d.Discount);
            item.HardCurrencyDiscount =
                i.DiscountsApplied
                    .Where(d => d.Currency == CURRENCY_HARD)
                    .SumAotCompatible(d => (float)d.Discount);

            //Load optional properties
            String propertyValue;
            if (i.SpecialProperties.TryGetValue("Badge", out propertyValue)) item.Badge = propertyValue;
            if (i.SpecialProperties.TryGetValue("DismissalBadge", out propertyValue)) item.DismissalBadge = propertyValue;
            if (i.SpecialProperties.TryGetValue("BadgeText", out propertyValue)) item.BadgeText = propertyValue;
            if (i.SpecialProperties.TryGetValue("DismissalBadgeText", out propertyValue)) item.DismissalBadgeText = propertyValue;

            //Special Case for SpecialProperties DismissalHardCurrencyDiscount
            if (i.SpecialProperties.TryGetValue("DismissalHardCurrencyDiscount", out propertyValue))
            {
                // Runs after BadgeText is read, because it may copy BadgeText over any
                // DismissalBadgeText set above. The price uses the original price and truncates,
                // e.g. original 200 with discount 0.25 gives (long)(200 * 0.75) = 150.
                SetDismissalHardCurrencyDiscount(i, propertyValue, item);
                item.DismissalHardCurrencyPrice =
                    (long)(item.HardCurrencyOriginalPrice * (1 - item.DismissalHardCurrencyDiscount));
            }

            //Parse Order
            int order;
            if (i.SpecialProperties.TryGetValue("SortingOrder", out propertyValue))
            {
                // An unparseable value leaves Order unchanged and only logs.
                if (Int32.TryParse(propertyValue, NumberStyles.Any, CultureInfo.InvariantCulture, out order))
                { item.Order = order; }
                else
                { Logger.Info("Invalid 'SortingOrder' for {0}", item.Identifier); }
            }

            //Parse Achievement
            if (i.SpecialProperties.TryGetValue("Achievement", out propertyValue)
                && !string.IsNullOrEmpty(propertyValue))
            {
                AchievementData achievement;

                long id;
                // The id is matched against each achievement's ServiceId; an id that parses but
                // matches nothing leaves RequiredAchievement with SingleOrDefault's default value.
                if (long.TryParse(propertyValue, out id))
                {
                    achievement = mAchievements.SingleOrDefault(a => a.ServiceId == id);
                    item.RequiredAchievement = achievement;
                }
                else
                {
                    Logger.Error("Incorrect input string: ShopItem.Achievement tried to parse {0} as long", propertyValue);
                }
            }
            return item;
        }

        /// <summary>
        /// Commas become dots so "0,3" parses as 0.3 under the invariant culture; unparseable text
        /// falls back to 1. The largest hard-currency discount already applied wins when strictly
        /// greater, e.g. applied 0.5 against property 0.3 gives 0.5 and copies BadgeText into
        /// DismissalBadgeText. Ties and items without hard discounts (local value 0) keep the
        /// parsed value.
        /// </summary>
        private static void SetDismissalHardCurrencyDiscount(CatalogueEntryDto i, String text, ShopItem shopItem)
        {
            text = text.Replace(",", ".");
            float discount;
            discount = float.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out discount) ? discount : 1;

            float localDiscount = 0;
            var relevantDiscounts = i.DiscountsApplied.Where(a => a.Currency == CURRENCY_HARD).ToList();
            if (relevantDiscounts.Any()) localDiscount = (float)relevantDiscounts.MaxAotCompatible(a => a.Discount);
            if (localDiscount > discount)
            {
                shopItem.DismissalHardCurrencyDiscount = localDiscount;
                shopItem.DismissalBadgeText = shopItem.BadgeText;
            }
            else
            {
                shopItem.DismissalHardCurrencyDiscount = discount;
            }
        }
    }

    public class ItemShopException : Exception
    {
        public ItemShopException(String message) : base(message) { }
    }
}
