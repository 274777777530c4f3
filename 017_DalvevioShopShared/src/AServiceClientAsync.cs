/*
 * Base for service clients that POST a data object to a URL built from a base address and a
 * sub-path, getting a promise of the typed reply from an injected downloader.
 */
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Shop.Shared
{
    public abstract class AServiceClientAsync : AnUrlUser
    {
        private readonly IDownloaderAsync mDownloader;

        protected AServiceClientAsync (IDownloaderAsync downloader, string baseUrl)
            : base (baseUrl)
        {
            mDownloader = downloader;
        }

        /// <summary>
        /// T is limited to reference types to match the downloader's own constraint.
        /// </summary>
        protected IPromise<T> DownloadWithPost<T> (object data, string subUrl = "") where T : class
        {
            return mDownloader.DownloadWithPost<T> (MakeFullUrl (subUrl), data);
        }
    }
}
