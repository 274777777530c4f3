/*
 * Intercepts a request to a URL. The caller passes a function that performs it, in a blocking form
 * returning WebResponse or in a promise-returning form.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    public interface IRequestInterceptor {
        WebResponse<TResponse> Intercept<TResponse>(Uri url, Func<WebResponse<TResponse>> request) where TResponse : class;
        IPromise<WebResponse<TResponse>> Intercept<TResponse>(Uri url, Func<IPromise<WebResponse<TResponse>>> request) where TResponse : class;
    }
}
