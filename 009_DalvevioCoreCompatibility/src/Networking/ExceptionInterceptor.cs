/*
 * Passes requests through unchanged, but reports web exceptions to subscribers before letting them
 * propagate, for both synchronous and promise-based requests.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Promises;

using NetExceptions = System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class ExceptionInterceptor : IRequestInterceptor, IErrorProvider
    {
        private readonly AotCompatibleAction<NetExceptions.WebException> mOnErrors = new AotCompatibleAction<NetExceptions.WebException>();

        public WebResponse<TResponse> Intercept<TResponse>(Uri url, Func<WebResponse<TResponse>> request) where TResponse : class
        {
            try
            {
                return request.Invoke();
            }
            catch (WebException exception)
            {
                mOnErrors.Invoke(exception);
                // Rethrows the same exception with its stack trace intact; subclasses of
                // WebException are reported as well, because the catch matches them.
                throw;
            }
        }

        public IPromise<WebResponse<TResponse>> Intercept<TResponse>(Uri url, Func<IPromise<WebResponse<TResponse>>> request) where TResponse : class
        {
            // A separate promise is returned, and it receives the error only after subscribers
            // have been told about it.
            var promise = new Promise<WebResponse<TResponse>>(false);
            request().Then(p => promise.Set(p.Value)).OnError(p =>
            {
                InvokeHandler(p);
                promise.Set(p.Error);
            });
            return promise;
        }

        private void InvokeHandler<TResponse>(IPromise<WebResponse<TResponse>> x) where TResponse : class
        {
            // Errors of other types reach the returned promise without being reported.
            if (x.Error is NetExceptions.WebException)
            {
                mOnErrors.Invoke((NetExceptions.WebException)x.Error);
            }
        }

        public IDisposable SubscribeForErrors(Action<NetExceptions.WebException> onException)
        {
            return mOnErrors.Subscribe(onException);
        }
    }
}
