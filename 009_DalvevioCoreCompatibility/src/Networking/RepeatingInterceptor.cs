/*
 * Wraps requests so each failure goes to an exception handler, whose answer ends the call with an
 * empty response, runs the request again, or passes the error on. The blocking overload loops in
 * place and waits on the handler; the promise overload hands the work to an InterceptedPromise
 * that re-invokes the request factory on each repeat and settles its own promise.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class RepeatingInterceptor : IRequestInterceptor
    {
        public IExceptionHandler Handler { get; private set; }

        public RepeatingInterceptor(IExceptionHandler handler)
        {
            Handler = handler;
        }

        public WebResponse<TResponse> Intercept<TResponse>(Uri url, Func<WebResponse<TResponse>> request) where TResponse : class
        {
            WebResponse<TResponse> response;
            // Set on the first failure and never reset, it makes the finally block call
            // RequestSucceeded however the call ends, including the ignore and rethrow exits.
            var hasError = false;
            try
            {
                while (true)
                {
                    try
                    {
                        response = request();
                        break;
                    }
                    catch (Exception e)
                    {
                        hasError = true;
                        // Await blocks this thread until the handler's promise yields an option.
                        var responseFromExceptionHandler = Handler.OnExceptionAsync(url, e).Await();
                        switch (responseFromExceptionHandler)
                        {
                            // Ignoring yields a response with a null body and status 0 for the
                            // original URL.
                            case ProcessingOption.IgnoreException: return new WebResponse<TResponse>(default(TResponse), default(HttpStatusCode), url);
                            // continue re-runs the same request delegate; an option outside these
                            // three also falls out of the switch and repeats the request.
                            case ProcessingOption.RepeatRequest: continue;
                            case ProcessingOption.RethrowException: throw;
                        }
                    }
                }
            }
            finally
            {
                if (hasError)
                {
                    Handler.RequestSucceeded(url);
                }
            }

            return response;
        }

        public IPromise<WebResponse<TResponse>> Intercept<TResponse>(Uri url, Func<IPromise<WebResponse<TResponse>>> request) where TResponse : class
        {
            var interceptedPromise = new InterceptedPromise<TResponse>(url, request, Handler);
            interceptedPromise.MakeRequest();

            return interceptedPromise.Promise;
        }

        private class InterceptedPromise<TResponse> where TResponse : class
        {
            private readonly Uri mUrl;
            private readonly Func<IPromise<WebResponse<TResponse>>> mGetInnerPromise;
            private readonly IExceptionHandler mHandler;
            /// <summary>
            /// Set by the first failure; a later success then calls RequestSucceeded, while an
            /// ignored or rethrown outcome does not.
            /// </summary>
            private bool mHadError;

            public Promise<WebResponse<TResponse>> Promise { get; private set; }

            public InterceptedPromise(Uri url, Func<IPromise<WebResponse<TResponse>>> getInnerPromise,
                                         IExceptionHandler handler)
            {
                mUrl = url;
                mGetInnerPromise = getInnerPromise;
                mHandler = handler;
                Promise = new Promise<WebResponse<TResponse>>(false);
            }

            public void MakeRequest()
            {
                // Each call asks the factory for a fresh inner promise, so a repeat issues a new
                // request rather than reusing the failed one.
                mGetInnerPromise().Then(p =>
                {
                    Promise.Set(p.Value);
                    if (mHadError)
                    {
                        mHandler.RequestSucceeded(mUrl);
                    }
                }).OnError(p =>
                {
                    mHadError = true;
                    ProcessError(p.Error);
                });
            }

            private void ProcessError(Exception error)
            {
                // Only a success continuation is attached to the handler's promise, so Action runs
                // only when the handler produces an option.
                mHandler.OnExceptionAsync(mUrl, error).Then(p => Action(p.Value, error));
            }

            private void Action(ProcessingOption promise, Exception error)
            {
                switch (promise)
                {
                    case ProcessingOption.IgnoreException: Promise.Set(new WebResponse<TResponse>(default(TResponse), default(HttpStatusCode), mUrl));
                        break;
                    case ProcessingOption.RepeatRequest: MakeRequest();
                        break;
                    // The original error, not a new one, becomes the outcome of Promise.
                    case ProcessingOption.RethrowException: Promise.Set(error);
                        break;
                }
            }
        }
    }
}
