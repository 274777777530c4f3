/*
 * Wraps a JSON-configured WebClient into a downloader that posts an object as a JSON body and
 * resolves a promise with the deserialized response body. The abstract base fixes the serializer
 * and the status-code error handling. Subclasses only choose the request factory and the
 * synchronization context, as the non-Unity variant does with a timeout.
 */
using System;
using System.Net;

using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Shop.Shared;
using Dalvevio.Core.Compatibility.Promises;

using WebClient = Dalvevio.Core.Compatibility.Networking.WebClient;


namespace Dalvevio.Shop.Clients.Game
{
    public abstract class AnAsyncDownloader : IDownloaderAsync
    {
        private readonly WebClient mWebClient;

        protected AnAsyncDownloader(IWebRequestFactory webRequestFactory, ISynchronizationContext synchronizationContext)
        {
            mWebClient = new WebClient(new WebClientImpl(webRequestFactory), synchronizationContext);
            var jsonSerializer = new JsonFxSerializer(false);
            var statusCodeErrorHandler = new StatusCodeErrorHandler();

            // Every request made through mWebClient uses the same serializer for request bodies
            // and responses, so DownloadWithPost needs no per-call setup.
            mWebClient.SetDefaultContext(x => x
                .ResponseDeserializer(jsonSerializer)
                .RequestSerializer(jsonSerializer)
                .ErrorHandler(statusCodeErrorHandler)
            );
        }

        public IPromise<T> DownloadWithPost<T>(Uri url, object data) where T : class
        {
            return mWebClient.Post<T>(url.ToString(), x => x.Body(data)).ForwardTo(new Promise<T>(), Peel);
        }

        /// <summary>
        /// Only status 200 counts as success. Any other status, including other 2xx codes, throws a
        /// WebException naming the request URI instead of returning the body.
        /// </summary>
        private static T Peel<T>(WebResponse<T> response) where T : class
        {
            if (response.HttpStatusCode != HttpStatusCode.OK)
            {
                throw new WebException(string.Format("Request {0} failed with status {1}", response.RequestUri, response.HttpStatusCode));
            }

            return response.Body;
        }
    }


    public sealed class NonUnityAsyncDownloader : AnAsyncDownloader
    {
        public NonUnityAsyncDownloader(TimeSpan timeout) 
            : base(
                new HttpWebRequestFactory(timeout),
                TransientSynchronizationContext.Instance)
        { }
    }
}
