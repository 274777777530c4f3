/*
 * Contract for posting a data object to a URL and getting a promise of a typed reply.
 */
using Dalvevio.Core.Compatibility.Promises;
using System;

namespace Dalvevio.Shop.Shared
{
    public interface IDownloaderAsync
    {
        IPromise<T> DownloadWithPost<T>(Uri url, object data) where T : class;
    }
}
