/*
 * Chains several request interceptors into one, for both synchronous and promise-based requests,
 * in the order given at construction.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Networking
{
    public sealed class CompositeInterceptor : IRequestInterceptor
    {
        public ReadOnlyCollection<IRequestInterceptor> Interceptors { get; private set; }

        public CompositeInterceptor(params IRequestInterceptor[] interceptors)
        {
            Interceptors = new ReadOnlyCollection<IRequestInterceptor>(interceptors);
        }

        public WebResponse<TResponse> Intercept<TResponse>(Uri url, Func<WebResponse<TResponse>> request) where TResponse : class
        {
            // Each step wraps the function built so far, so the last interceptor is outermost.
            // With [A, B], calling runs B, B's inner call runs A, and A's inner call runs the
            // request. With no interceptors, the request is called directly.
            var aggregatedRequest = Interceptors.Aggregate(request, (f, i) => () => i.Intercept(url, f));
            return aggregatedRequest();
        }

        public IPromise<WebResponse<TResponse>> Intercept<TResponse>(Uri url, Func<IPromise<WebResponse<TResponse>>> request) where TResponse : class
        {
            var aggregatedPromise = Interceptors.Aggregate(request, (f, i) => () => i.Intercept(url, f));
            return aggregatedPromise();
        }
    }
}
