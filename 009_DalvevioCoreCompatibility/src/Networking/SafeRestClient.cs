/*
 * Routes every typed REST call through a request interceptor, so failures are handled by its
 * policy instead of reaching the caller directly. The public constructors build a TypedRestClient
 * and, where given an exception handler, a RepeatingInterceptor, and all of them end in the
 * constructor that stores the client and interceptor. Blocking methods go through RestClient,
 * promise-returning ones through AsyncRestClient, each wrapped in a lambda the interceptor can
 * call again.
 */
using System;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Networking
{
    public sealed class SafeRestClient : ISafeClient, IAsyncSafeRestClient
    {
        public ITypedRestClient RestClient { get; private set; }
        public IAsyncTypedRestClient AsyncRestClient { get; private set; }
        public IRequestInterceptor Interceptor { get; private set; }

        public SafeRestClient(Uri baseUri, IExceptionHandler handler, ILogger logger, TimeSpan timeout)
            : this(baseUri, new RepeatingInterceptor(handler), logger, timeout)
        {
        }

        public SafeRestClient(Uri baseUri, IExceptionHandler handler, ILogger logger, IWebClient webClient)
            : this(new TypedRestClient(baseUri, logger, webClient), new RepeatingInterceptor(handler))
        {
        }

        public SafeRestClient(Uri baseUri, IExceptionHandler handler, ILogger logger, IWebClient webClient, TimeSpan timeout)
            : this(new TypedRestClient(baseUri, logger, webClient, timeout), new RepeatingInterceptor(handler))
        {
        }

        public SafeRestClient(Uri baseUri, IRequestInterceptor interceptor, ILogger logger, IWebClient webClient, TimeSpan timeout)
            : this(new TypedRestClient(baseUri, logger, webClient, timeout), interceptor)
        {
        }

        internal SafeRestClient(Uri baseUri, IRequestInterceptor interceptor, ILogger logger, TimeSpan timeout)
            : this(new TypedRestClient(baseUri, logger, timeout), interceptor)
        {
        }

        internal SafeRestClient(ITypedRestClient restClient, IRequestInterceptor interceptor)
        {
            RestClient = restClient;
            // The promise-returning methods need a client that also implements
            // IAsyncTypedRestClient; otherwise this cast leaves AsyncRestClient null.
            AsyncRestClient = restClient as IAsyncTypedRestClient;
            Interceptor = interceptor;
        }

        /// <summary>
        /// Leaves RestClient null, so only the promise-returning methods apply; the optional bool
        /// gives this overload a signature distinct from the constructor above.
        /// </summary>
        internal SafeRestClient(IAsyncTypedRestClient restClient, IRequestInterceptor interceptor, bool @true = true)
        {
            AsyncRestClient = restClient;
            Interceptor = interceptor;
        }

        /// <summary>
        /// The lambda captures url and urlParams so the interceptor can invoke the same call again
        /// on a repeat.
        /// </summary>
        public WebResponse<TResponse> SafeGet<TResponse>(Uri url, params object[] urlParams) where TResponse : class
        {
            return Interceptor.Intercept(url, () => RestClient.Get<TResponse>(url, urlParams));
        }

        public WebResponse<TResponse> SafePost<TRequest, TResponse>(Uri url, TRequest requestBody) 
            where TRequest : class where TResponse : class
        {
            return Interceptor.Intercept(url, () => RestClient.Post<TRequest, TResponse>(url, requestBody));
        }

        public void SafePost<TRequest>(Uri url, TRequest requestBody) 
            where TRequest : class
        {
            // The intercepted response is discarded, so callers learn of failure only through an
            // exception passed on by the interceptor.
            Interceptor.Intercept(url, () => RestClient.Post<TRequest, object>(url, requestBody));
        }

        public void SafePost(Uri url)
        {
            // The empty string is sent as the body, typed as object.
            Interceptor.Intercept(url, () => RestClient.Post<object, object>(url, ""));
        }

        public WebResponse<TResponse> SafePatch<TRequest, TResponse>(Uri url, TRequest requestBody)
            where TRequest : class where TResponse : class
        {
            return Interceptor.Intercept(url, () => RestClient.Patch<TRequest, TResponse>(url, requestBody));
        }

        public WebResponse<TResponse> SafePatch<TResponse>(Uri url)
            where TResponse : class
        {
            return Interceptor.Intercept(url, () => RestClient.Patch<object, TResponse>(url, ""));
        }

        /// <summary>
        /// Explicit interface implementations are reachable only through an IAsyncSafeRestClient
        /// reference, so they don't clash with the blocking methods of the same name.
        /// </summary>
        IPromise<WebResponse<TResponse>> IAsyncSafeRestClient.SafePost<TRequest, TResponse>(Uri url, TRequest requestBody)
        {
            return Interceptor.Intercept(url, () => AsyncRestClient.Post<TRequest, TResponse>(url, requestBody));
        }

        IPromise<Nothing> IAsyncSafeRestClient.SafePost(Uri url)
        {
            return Interceptor.Intercept(url, () => AsyncRestClient.Post<object, object>(url, ""))
                .ForwardTo(p => new Nothing());
        }

        IPromise<WebResponse<TResponse>> IAsyncSafeRestClient.SafePatch<TRequest, TResponse>(Uri url, TRequest requestBody)
        {
            return Interceptor.Intercept(url, () => AsyncRestClient.Patch<TRequest, TResponse>(url, requestBody));
        }

        /// <summary>
        /// Public, unlike the other promise methods: a call with only a URL binds here rather than
        /// to the blocking params overload, because C# prefers a method applicable without
        /// expanding params.
        /// </summary>
        public IPromise<WebResponse<TResponse>> SafeGet<TResponse>(Uri url)
             where TResponse : class
        {
            return Interceptor.Intercept(url, () => AsyncRestClient.Get<TResponse>(url));
        }

        IPromise<WebResponse<TResponse>> IAsyncSafeRestClient.SafeGet<TResponse>(Uri url, object[] urlParams)
        {
            return Interceptor.Intercept(url, () => AsyncRestClient.Get<TResponse>(url, urlParams));
        }
    }
}
