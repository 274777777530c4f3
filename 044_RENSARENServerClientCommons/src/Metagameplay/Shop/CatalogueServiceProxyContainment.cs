/*
 * Wraps a catalogue service, passing catalogue and item queries straight through and adjusting
 * rotation requests. For a rotation, the number of items requested is reduced by the number of
 * excluded items, with a floor of one. The result is then filtered so that no excluded identifier
 * remains among the current items. The rotation method is virtual, so a subclass can replace it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;


namespace RENSAREN.ServerClientCommons.Metagameplay.Shop
{
    public class CatalogueServiceProxyContainment : ICatalogueServiceProxyContainment
    {
        /// <summary>
        /// Upper bound on how many rotation items are requested before exclusions are subtracted.
        /// </summary>
        private const int GLOBAL_MAX_ITEMS = 3;
        private readonly ICatalogueService mProxy;

        public CatalogueServiceProxyContainment(ICatalogueService proxy)
        {
            mProxy = proxy;
        }

        public IPromise<IEnumerable<CatalogueDescriptionDto>> Catalogues
        {
            get
            {
                return mProxy.Catalogues;
            }
        }

        public IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(CatalogueDescriptionDto catalogue)
        {
            // Passes a null testing group identifier to the two-argument overload.
            return GetItemsFrom(catalogue, null);
        }

        public IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(CatalogueDescriptionDto catalogue, string testingGroupIdentifier)
        {
            return mProxy.GetItemsFrom(catalogue, testingGroupIdentifier);
        }

        public virtual IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier, IEnumerable<string> excludedItems)
        {
            // The exclusions are materialised once, so the count and the later filter read the
            // same items.
            var items = excludedItems.ToArray();
            var count = items.Count();
            // Example: with 1 excluded item, 3 - 1 = 2 items are requested. With 3 or more
            // excluded, the difference is 0 or negative, and Math.Max raises it to 1.
            var requestCount = GLOBAL_MAX_ITEMS - count;
            requestCount = Math.Max(requestCount, 1);
            return mProxy.GetRotationFor(gameIdentifier, rotationIdentifier, playerIdentifier, items, requestCount).ForwardTo(dto => CatalogueServiceProxyContainment.FilterExcludedItems(dto, items));
        }
        
        /// <summary>
        /// Builds a new DTO that copies both timestamps and LastItems as they are. Only
        /// CurrentItems is filtered, so excluded identifiers can still appear in LastItems.
        /// </summary>
        private static RotationInformationDto FilterExcludedItems(RotationInformationDto input, IEnumerable<string> excludedItems)
        {
            return new RotationInformationDto
            {
                TimeStampOfLastSwitch = input.TimeStampOfLastSwitch,
                TimeStampOfNextSwitch = input.TimeStampOfNextSwitch,
                CurrentItems = input.CurrentItems.Where(i => !excludedItems.ContainsAotCompatible(i.Identifier)).ToList(),
                LastItems = input.LastItems
            };            
        }
    }
}
