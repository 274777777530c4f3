/*
 * Blocking REST client whose Safe GET, POST and PATCH calls return WebResponse, plus overloads
 * that send no body or expect no typed response.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;

    public interface ISafeClient {
        /// <summary>
        /// urlParams is a params array here, so extra arguments after the URL are gathered into it,
        /// whereas the asynchronous clients take an explicit array.
        /// </summary>
        WebResponse<TResponse> SafeGet<TResponse>(Uri url, params object[] urlParams) where TResponse : class;
        WebResponse<TResponse> SafePost<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
        void SafePost<TRequest>(Uri url, TRequest requestBody) where TRequest : class;
        void SafePost(Uri url);
        WebResponse<TResponse> SafePatch<TRequest, TResponse>(Uri url, TRequest requestBody) where TRequest : class where TResponse : class;
        WebResponse<TResponse> SafePatch<TResponse>(Uri url) where TResponse : class;
    }
}
