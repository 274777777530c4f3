/*
 * Builds the catalogue service for a Unity game: a CatalogueService that downloads through
 * UnityWebDownloader, wrapped in a CachingCatalogueService. Callers get back that wrapper, never
 * the inner service.
 */
using System;
using Dalvevio.Core;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared;
using Dalvevio.UnityWeb;

namespace Dalvevio.Shop.Unity
{
    public static class CatalogueServiceFactory
    {
        public static ICatalogueService Create(string baseUrl, string gameIdentifier, UniWebRequestFactory uniWebRequestFactory, ISynchronizationContext synchronizationContext)
        {
            // Only the downloader receives the request factory and synchronization context, while
            // baseUrl and gameIdentifier go to CatalogueService.
            ICatalogueService service = new CatalogueService(new UnityWebDownloader(uniWebRequestFactory, synchronizationContext), baseUrl, gameIdentifier);
            ICatalogueService cachingService = new CachingCatalogueService(service, new Dalvevio.Core.Compatibility.TimeProvider());
            return cachingService;
        }
    }
}
