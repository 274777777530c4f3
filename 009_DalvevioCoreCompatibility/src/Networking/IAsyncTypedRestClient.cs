/*
 * Asynchronous typed REST client: GET, POST and PATCH calls each return a promise of a WebResponse
 * over the response type.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    public interface IAsyncTypedRestClient {
        IPromise<WebResponse<TResponse>> Get<TResponse>(Uri url, object[] urlParams) where TResponse : class;
        IPromise<WebResponse<TResponse>> Get<TResponse>(Uri url) where TResponse : class;
        /// <summary>
        /// POST and PATCH send a typed body, and both the request and response types must be
        /// reference types.
        /// </summary>
        IPromise<WebResponse<TResponse>> Post<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
        IPromise<WebResponse<TResponse>> Patch<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
    }
}
