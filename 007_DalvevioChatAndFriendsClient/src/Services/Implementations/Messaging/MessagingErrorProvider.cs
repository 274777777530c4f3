/*
 * Lets code publish any exception as a WebException, with the original as its inner exception, to
 * handlers combined into one multicast delegate.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    sealed class MessagingErrorProvider : IErrorProvider, IErrorSink
    {
        private Action<WebException> mOnException;

        public void PublishError(Exception exception)
        {
            // Reading the field once means an unsubscribe after the null check cannot leave a null
            // delegate to call.
            var errors = mOnException;
            if (errors == null)
                return;

            errors(new WebException("Photon Exception", exception));
        }

        public IDisposable SubscribeForErrors(Action<WebException> onException)
        {
            mOnException += onException;
            return new AutoDisposable(() => mOnException -= onException);
        }
    }
}
