/*
 * Sends REST calls relative to a fixed absolute base URI. Each call rejects an absolute url,
 * combines the relative one with BaseUri, logs the target at debug level and passes the request to
 * IWebClient. GET data goes through the URL serializer, while POST and PATCH bodies and the
 * responses go through the body serializer. The synchronous methods block on the returned promise
 * for Timeout, using the web client's synchronization context, and turn promise errors into
 * WebException. The explicit IAsyncTypedRestClient methods return the promise without waiting.
 * Every constructor chains down to the internal one, which checks the arguments and sets all
 * state.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.Core.Compatibility.Networking
{
    [Virtual]
    public class TypedRestClient : ITypedRestClient, IAsyncTypedRestClient
    {
        /// <summary>
        /// Constructors without a timeout wait with no limit.
        /// </summary>
        private static readonly TimeSpan sNoTimeOut = System.Threading.Timeout.InfiniteTimeSpan;
        /// <summary>
        /// Serializes POST and PATCH request bodies and deserializes every response.
        /// </summary>
        readonly IWebSerializer mBodySerializer;
        /// <summary>
        /// Serializes the data sent with GET requests.
        /// </summary>
        readonly IWebSerializer mUrlSerializer;

        public Uri BaseUri { get; private set; }
        public ILogger Logger { get; private set; }
        public IWebClient WebClient { get; private set; }

        /// <summary>
        /// Limits how long the synchronous methods wait for a promise. It stays infinite unless a
        /// constructor with a timeout was used.
        /// </summary>
        public TimeSpan Timeout { get; private set; }

        /// <summary>
        /// The factory here uses its 10 second per-request default, while the chain through the
        /// constructors leaves Timeout infinite.
        /// </summary>
        public TypedRestClient(Uri baseUri, ILogger logger)
            : this(baseUri, logger, new WebClient(new WebClientImpl(new HttpWebRequestFactory())))
        {
        }

        public TypedRestClient(Uri baseUri, ILogger logger, TimeSpan timeout)
            : this(baseUri, logger, new WebClient(new WebClientImpl(new HttpWebRequestFactory(timeout))))
        {
            // The chain through the constructors at 265 and 270 reaches the internal constructor,
            // which sets Timeout to sNoTimeOut. This assignment runs afterwards and replaces that
            // value. Without it, the given timeout would reach only the request factory and not
            // the synchronous waits.
            Timeout = timeout;
        }

        public TypedRestClient(Uri baseUri, ILogger logger, [NotNull]IWebClient webClient)
            : this(baseUri, logger, webClient, sNoTimeOut)
        {
        }

        /// <summary>
        /// The default serializers are JsonFxSerializer for bodies and responses and UrlSerializer
        /// for GET data.
        /// </summary>
        public TypedRestClient(Uri baseUri, ILogger logger, [NotNull]IWebClient webClient, TimeSpan timeout)
            : this(baseUri, logger, webClient, new JsonFxSerializer(false) { ReaderSettings = { ReferenceHintName = String.Empty } }, new UrlSerializer(), timeout)
        {
        }

        internal TypedRestClient(Uri baseUri, ILogger logger, [NotNull]IWebClient webClient, IWebSerializer bodySerializer, IWebSerializer urlSerializer)
            : this(baseUri, logger, webClient, bodySerializer, urlSerializer, sNoTimeOut)
        {
        }

        /// <summary>
        /// Only webClient and baseUri are checked. A null webClient gives ArgumentNullException, a
        /// relative baseUri gives ArgumentOutOfRangeException, and a null baseUri fails when
        /// IsAbsoluteUri is read. The serializers and logger are stored as given.
        /// </summary>
        internal TypedRestClient(Uri baseUri, ILogger logger, [NotNull]IWebClient webClient, IWebSerializer bodySerializer, IWebSerializer urlSerializer, TimeSpan timeout)
        {
            if (webClient == null)
            {
                throw new ArgumentNullException("webClient");
            }
            if (!baseUri.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("baseUri", baseUri.OriginalString, "URI Should be absolute");
            }

            BaseUri = baseUri;
            mBodySerializer = bodySerializer;
            mUrlSerializer = urlSerializer;
            Logger = logger;
            WebClient = webClient;
            Timeout = timeout;
        }

        /// <summary>
        /// The urlParams array is handed to the URL serializer as the request body, and
        /// StatusCodeErrorHandler is attached to the request.
        /// </summary>
        public WebResponse<TResponse> Get<TResponse>(Uri url, object[] urlParams) where TResponse : class
        {
            // A relative url such as "items/1" is accepted. Any absolute url throws, with its
            // original text as the actual value.
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "GET", targetUri);
            try
            {
                var promise = WebClient.Get<TResponse>(targetUri.ToString(),
                    with =>
                    with.Body(urlParams)
                        .RequestSerializer(mUrlSerializer)
                        .ResponseDeserializer(mBodySerializer)
                        .ErrorHandler(new StatusCodeErrorHandler()));

                // This overload waits with Await. A promise still unfinished when the wait ends
                // surfaces as PromiseNotFinished and is reported below as a WebException that
                // names the target.
                return promise.Await(Timeout, WebClient.SynchronizationContext);
            }
            catch (PromiseHasError exception)
            {
                // The promise's inner exception is kept as the inner exception of the new
                // WebException.
                throw new WebException(exception.Message, exception.InnerException);
            }
            catch (PromiseNotFinished exception)
            {
                var message = string.Format("GET request to {0} timed out.", targetUri);
                throw new WebException(message, exception.InnerException);
            }
        }

        /// <summary>
        /// No ErrorHandler is set here, unlike the overload that takes urlParams.
        /// </summary>
        public WebResponse<TResponse> Get<TResponse>(Uri url) where TResponse : class
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "GET", targetUri);
            try
            {
                var promise = WebClient.Get<TResponse>(targetUri.ToString(),
                    with =>
                    with.RequestSerializer(mUrlSerializer)
                        .ResponseDeserializer(mBodySerializer));

                // A timeout is reported before promise.Value is read from an unfinished promise.
                if (!promise.Wait(Timeout, WebClient.SynchronizationContext))
                {
                    // The TimeoutException is thrown inside the try, but only PromiseHasError is
                    // caught, so it reaches the caller unchanged. Its message holds the target and
                    // the Timeout value.
                    throw new TimeoutException(string.Format("a call to {0} ended with timeout ({1})", targetUri, Timeout));
                }

                return promise.Value;
            }
            catch (PromiseHasError exception)
            {
                throw new WebException(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// The request body goes through the body serializer, and StatusCodeErrorHandler is
        /// attached to the request.
        /// </summary>
        public WebResponse<TResponse> Post<TRequest, TResponse>(Uri url, TRequest requestBody)
            where TRequest : class
            where TResponse : class
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "POST", targetUri);
            try
            {
                var promise = WebClient.Post<TResponse>(targetUri.ToString(),
                    with =>
                    with.Body(requestBody)
                        .RequestSerializer(mBodySerializer)
                        .ResponseDeserializer(mBodySerializer)
                        .ErrorHandler(new StatusCodeErrorHandler()));

                // Wait returns false when Timeout passes first. Checking it before Value means an
                // unfinished promise is never read.
                if (!promise.Wait(Timeout, WebClient.SynchronizationContext))
                {
                    throw new TimeoutException(string.Format("a call to {0} ended with timeout ({1})", targetUri, Timeout));
                }

                return promise.Value;
            }
            catch (PromiseHasError exception)
            {
                throw new WebException(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// Follows the same path as Post, sent with the PATCH method.
        /// </summary>
        public WebResponse<TResponse> Patch<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "PATCH", targetUri);
            try
            {
                var promise = WebClient.Patch<TResponse>(targetUri.ToString(),
                    with =>
                    with.Body(requestBody)
                        .RequestSerializer(mBodySerializer)
                        .ResponseDeserializer(mBodySerializer)
                        .ErrorHandler(new StatusCodeErrorHandler()));

                // As in the plain GET, a timeout is checked before Value is read.
                if (!promise.Wait(Timeout, WebClient.SynchronizationContext))
                {
                    throw new TimeoutException(string.Format("a call to {0} ended with timeout ({1})", targetUri, Timeout));
                }

                return promise.Value;
            }
            catch (PromiseHasError exception)
            {
                throw new WebException(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// The url check and logging run at once, so a bad url throws here instead of failing the
        /// promise. Timeout is not applied, because the caller receives the promise without any
        /// wait.
        /// </summary>
        IPromise<WebResponse<TResponse>> IAsyncTypedRestClient.Get<TResponse>(Uri url, object[] urlParams)
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "GET", targetUri);
            return WebClient.Get<TResponse>(targetUri.ToString(),
                with =>
                with.Body(urlParams)
                    .RequestSerializer(mUrlSerializer)
                    .ResponseDeserializer(mBodySerializer)
                    .ErrorHandler(new StatusCodeErrorHandler()));
        }

        /// <summary>
        /// Like the synchronous plain Get, this sends the request with no ErrorHandler set.
        /// </summary>
        IPromise<WebResponse<TResponse>> IAsyncTypedRestClient.Get<TResponse>(Uri url)
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "GET", targetUri);
            return WebClient.Get<TResponse>(targetUri.ToString(),
                with =>
                with.RequestSerializer(mUrlSerializer)
                    .ResponseDeserializer(mBodySerializer));
        }

        /// <summary>
        /// Unlike the synchronous Post, no StatusCodeErrorHandler is attached to this request.
        /// </summary>
        IPromise<WebResponse<TResponse>> IAsyncTypedRestClient.Post<TRequest, TResponse>(Uri url, TRequest requestBody)
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "POST", targetUri);
            return WebClient.Post<TResponse>(targetUri.ToString(),
                    with =>
                    with.Body(requestBody)
                        .RequestSerializer(mBodySerializer)
                        .ResponseDeserializer(mBodySerializer));
        }

        /// <summary>
        /// Unlike the synchronous Patch, no StatusCodeErrorHandler is attached to this request.
        /// </summary>
        IPromise<WebResponse<TResponse>> IAsyncTypedRestClient.Patch<TRequest, TResponse>(Uri url, TRequest requestBody)
        {
            if (url.IsAbsoluteUri)
            {
                throw new ArgumentOutOfRangeException("url", url.OriginalString);
            }
            var targetUri = BaseUri.Combine(url);
            Logger.Debug("Web {0} request to ({1})", "PATCH", targetUri);
            return WebClient.Patch<TResponse>(targetUri.ToString(),
                with => 
                with.Body(requestBody)
                    .RequestSerializer(mBodySerializer)
                    .ResponseDeserializer(mBodySerializer));
        }

    }
}
