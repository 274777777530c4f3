/*
 * Blocking counterpart of the asynchronous typed REST client: GET, POST and PATCH return a
 * WebResponse of the response type directly rather than a promise.
 */
using System;

namespace Dalvevio.Core.Compatibility.Networking {
    public interface ITypedRestClient {
        WebResponse<TResponse> Get<TResponse>(Uri url, object[] urlParams) where TResponse : class;
        WebResponse<TResponse> Get<TResponse>(Uri url) where TResponse : class;
        /// <summary>
        /// POST and PATCH send a typed body, and the request type must be a reference type.
        /// </summary>
        WebResponse<TResponse> Post<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
        WebResponse<TResponse> Patch<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
    }
}
