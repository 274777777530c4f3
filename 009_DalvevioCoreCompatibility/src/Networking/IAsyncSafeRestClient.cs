/*
 * Promise-based REST client whose Safe calls wrap each typed response in a WebResponse; POST and
 * PATCH take a typed request body.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    public interface IAsyncSafeRestClient {
        /// <summary>
        /// urlParams is an explicit array; the overload below takes only the URL.
        /// </summary>
        IPromise<WebResponse<TResponse>> SafeGet<TResponse>(Uri url, object[] urlParams) where TResponse : class;
        IPromise<WebResponse<TResponse>> SafeGet<TResponse>(Uri url) where TResponse : class;
        IPromise<WebResponse<TResponse>> SafePost<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
        /// <summary>
        /// Posts with no body and no typed response; the promise carries Nothing.
        /// </summary>
        IPromise<Nothing> SafePost(Uri url);
        IPromise<WebResponse<TResponse>> SafePatch<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
    }
}
