using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using System.Globalization;
using Dalvevio.Shop.Shared.DataTransferObjects;

namespace RENSAREN.ServerClientCommons.Metagameplay.Shop
{
    public class FakeItemShopController : IItemShopController
    {
        private readonly IStaticData mStaticData;

        #region Constructor
        /// <summary>
        /// Instantiates a new FakeItemShopController. It returns fake data on GetItemsForCatalogue().
        /// </summary>
        /// <param name="staticData">StaticData is required to create the fake data.</param>
        public FakeItemShopController(IStaticData staticData)
        {
            mStaticData = staticData;
        }
        #endregion

        #region IItemShopController members
        /// <summary>
        /// Returns the fake data of the shop. 
        /// </summary>
        /// <param name="catalogueName">The name of the requested catalog. Can be <see cref="ShopInformation.ShellPackageCatalogueName"/> or <see cref="ShopInformation.ShipCatalogueName"/>, otherwise the returned promise is never set.</param>
        /// <returns>A list of all items in the catalog if the given catalogueName parameter was <see cref="ShopInformation.ShellPackageCatalogueName"/> or <see cref="ShopInformation.ShipCatalogueName"/>. Otherwise a promise that is never set.</returns>
        public IPromise<IEnumerable<ShopItem>> GetItemsForCatalogue(string catalogueName)
        {
            // The same promise object is used for both catalogues and is left unset for any other
            // name.
            var shellPackagePromise = new Promise<IEnumerable<ShopItem>>();

            // Catalogue names are compared by ordinal string equality, so case or whitespace
            // differences fall through to the never-set promise.
            if (catalogueName == mStaticData.StaticMetagameplayData.ShopInformation.ShellPackageCatalogueName)
                return shellPackagePromise.Set(ShellPackageItems);
            else if (catalogueName == mStaticData.StaticMetagameplayData.ShopInformation.ShipCatalogueName)
                return shellPackagePromise.Set(ShipItems);
            else
                return shellPackagePromise;
        }

        public IPromise<RotationInformationDto> GetRotationFor(string catalogueName, string rotationIdentifier, string accountHash, IEnumerable<string> excludedItems)
        {
            // Always throws, so callers using this controller must never request rotations.
            throw new NotSupportedException("FakeItemShopController does not support rotations.");
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Returns a list of fake shop items that represents list aether shell package.
        /// </summary>
        private IEnumerable<ShopItem> ShellPackageItems
        { 
            get
            {
                var shellPackages = mStaticData.StaticMetagameplayData.AetherShellPackages;

                // Every package gets the same fixed prices, and the sequence is built lazily from
                // static data each time the property is read.
                return shellPackages.Select(p => new ShopItem() 
                { 
                    Identifier = p.Id.ToString(CultureInfo.InvariantCulture),
                    HardCurrencyOriginalPrice = 10,
                    HardCurrencyPrice = 34,
                    SoftCurrencyOriginalPrice = 30,
                    SoftCurrencyPrice = 100
            });
            }
        }

        /// <summary>
        /// Returns a list of a fake shop items that represents all the ships in the game.
        /// </summary>
        private IEnumerable<ShopItem> ShipItems
        {
            get
            {
                // One fake ship item is created for each core agent template, using the same fixed
                // prices as the shell packages.
                return mStaticData.AgentData.CoreAgentTemplates.Select(p => new ShopItem()
                {
                    Identifier = p.Id.ToString(CultureInfo.InvariantCulture),
                    HardCurrencyOriginalPrice = 10,
                    HardCurrencyPrice = 34,
                    SoftCurrencyOriginalPrice = 30,
                    SoftCurrencyPrice = 100
                });
            }
        }
        #endregion
    }
}
