/*
 * Decides whether a failed request is retried or its exception rethrown, and reports web
 * exceptions to subscribers. Only exceptions whose exact type is WebException are reported. Among
 * those, name resolution failures, connection failures and timeouts return RepeatRequest, and
 * every other status rethrows.
 */
using System;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Net = System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public sealed class ExceptionHandler : IErrorProvider, IExceptionHandler
    {
        private Action<Net.WebException> mOnException;

        public IDisposable SubscribeForErrors(Action<Net.WebException> onException)
        {
            // Subscribers are combined into one multicast delegate; the returned object wraps the
            // removal of this one handler.
            mOnException += onException;
            return new AutoDisposable(() => mOnException -= onException);
        }

        public ProcessingOption OnException(Uri uri, Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // An exact type check, so subclasses such as HttpRequestException are rethrown without
            // being reported to subscribers.
            if (exception.GetType() != typeof(Net.WebException))
            {
                return ProcessingOption.RethrowException;
            }

            var webException = (Net.WebException)exception;
            InvokeOnException(webException);
            var decision = webException.Status == Net.WebExceptionStatus.NameResolutionFailure ||
                        webException.Status == Net.WebExceptionStatus.ConnectFailure ||
                        webException.Status == Net.WebExceptionStatus.Timeout;

            if (!decision)
            {
                return ProcessingOption.RethrowException;
            }
            return ProcessingOption.RepeatRequest;
        }

        public IPromise<ProcessingOption> OnExceptionAsync(Uri uri, Exception exception)
        {
            // The decision is made synchronously, so a null exception throws here instead of
            // failing the promise.
            return new Promise<ProcessingOption>().Set(OnException(uri, exception));
        }

        public void RequestSucceeded(Uri uri)
        {
        }

        private void InvokeOnException(Net.WebException exception)
        {
            // Copied to a local so the null check and the call see the same delegate, even if a
            // subscription is removed in between.
            var handler = mOnException;
            if (handler != null)
            {
                handler(exception);
            }
        }
    }
}
