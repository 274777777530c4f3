/*
 * Single entry point that runs a request with any of the listed HTTP methods and returns a promise
 * of a typed WebResponse.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    public interface IWebClientImpl {
        IPromise<WebResponse<TResponse>> ProcessRequest<TResponse>(String url, HttpRequestMethod httpRequestMethod, Action<IWebRequestContextBuilder> with) where TResponse : class;
    }
}
