/*
 * Defines the catalogue contract and a remote implementation that turns each call into a command
 * object posted to a shop API path. Catalogue listings use the game identifier fixed at
 * construction, while rotation requests take the game identifier as an argument.
 * CachingCatalogueService implements the same interface, so it can wrap this client.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Shop.Shared.DataTransferObjects.Commands;


namespace Dalvevio.Shop.Clients.Game
{
    public interface ICatalogueService
    {
        IPromise<IEnumerable<CatalogueDescriptionDto>> Catalogues { get; }

        IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(
            CatalogueDescriptionDto catalogue, 
            string testingGroupIdentifier = null);

        IPromise<RotationInformationDto> GetRotationFor(
            string gameIdentifier, 
            string rotationIdentifier, 
            string playerIdentifier);

        IPromise<RotationInformationDto> GetRotationFor(
            string gameIdentifier,
            string rotationIdentifier,
            string playerIdentifier,
            IEnumerable<string> excludedItems,
            int maximumItems);
    }


    public class CatalogueService : AServiceClientAsync, ICatalogueService
    {
        private readonly string mGameIdentifier;

        /// <summary>
        /// Uses a non-Unity downloader whose requests time out after 15 seconds.
        /// </summary>
        public CatalogueService(string baseUrl, string gameIdentifier) : this(new NonUnityAsyncDownloader(TimeSpan.FromSeconds(15)), baseUrl, gameIdentifier) { }

        public CatalogueService(IDownloaderAsync downloader, string baseUrl, string gameIdentifier) : base(downloader, baseUrl)
        {
            mGameIdentifier = gameIdentifier;
        }

        public IPromise<IEnumerable<CatalogueDescriptionDto>> Catalogues
        {
            get 
            { 
                var command = new CatalogueListCommand { GameIdentifier = mGameIdentifier };
                // Posts the command to the list endpoint through the inherited DownloadWithPost.
                // The returned promise carries the deserialized catalogue list.
                return DownloadWithPost<IEnumerable<CatalogueDescriptionDto>>(command, "/api/gamecatalogue/listcatalogues");
            }
        }

        public IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(
            CatalogueDescriptionDto catalogue, string testingGroupIdentifier = null)
        {
            // catalogue.Id is read here, so a null catalogue throws NullReferenceException before
            // any request is sent.
            var command = new CatalogueContentsListCommand
            { 
                GameIdentifier = mGameIdentifier, 
                CatalogueIdentifier = catalogue.Id,
                TestingGroupIdentifier = testingGroupIdentifier
            };

            return DownloadWithPost<IEnumerable<CatalogueEntryDto>>(command, "/api/gamecatalogue/listcataloguecontents");
        }

        public IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier)
        {
            // Delegates to the full overload with Null.Enumerable for exclusions and int.MaxValue,
            // the largest int, as the item maximum.
            return GetRotationFor(gameIdentifier, rotationIdentifier, playerIdentifier, Null.Enumerable<string>(), int.MaxValue);
        }

        public IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier, IEnumerable<string> excludedItems, int maximumItems)
        {
            var command = new RotationGetCommand
            {
                GameIdentifier = gameIdentifier, 
                PlayerIdentifier = playerIdentifier, 
                RotationName = rotationIdentifier,
                ExcludedItems = excludedItems.ToList(),
                MaximumItems = maximumItems
            };

            return DownloadWithPost<RotationInformationDto>(command, "/api/gamerotation/getcurrentstate");
        }
    }
}
