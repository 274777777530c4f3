/*
 * Gives the shop client a concrete Unity downloader type by subclassing AnAsyncDownloader without
 * adding any members of its own.
 */
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared;
using Dalvevio.UnityWeb;

namespace Dalvevio.Shop.Unity
{
    internal sealed class UnityWebDownloader : AnAsyncDownloader
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor.
        /// </summary>
        public UnityWebDownloader(UniWebRequestFactory uniWebRequestFactory, ISynchronizationContext synchronizationContext)
            : base(uniWebRequestFactory, synchronizationContext)
        {
        }
    }
}
