/*
 * Wraps server calls given as promise factories so that a failure whose message mentions a lost
 * session triggers a reconnect, a channel rejoin and a new issue of the same call, while every
 * other failure is logged and passed on. Callers hand in a factory rather than a promise because
 * the request has to be issued again after reconnecting. Failures that still reach the end of the
 * chain are published to the error sink. Results come back as the legacy promise type, either run
 * through a transformer or reduced to Nothing.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.NewPromises;
using Nothing = Dalvevio.Core.Compatibility.Promises.Nothing;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class PromiseErrorWrapper : IPromiseErrorWrapper
    {
        private readonly IErrorSink mErrorSink;
        private readonly SessionContext mSessionContext;
        private readonly ILogger mLogger;

        public PromiseErrorWrapper(IErrorSink errorSink, SessionContext sessionContext, ILogger logger)
        {
            mErrorSink = errorSink;
            mSessionContext = sessionContext;
            mLogger = logger;
        }

        /// <summary>
        /// The factory is called once here and may be called again inside Retry. ObserveException
        /// comes after Transform, so an exception thrown by transformer is published to the sink as
        /// well.
        /// </summary>
        public Dalvevio.Core.Compatibility.Promises.IPromise<TResult> WrapSafe<TResponse, TResult>(Func<Promise<TResponse>> promiseFactory,
                                                              Func<TResponse, TResult> transformer)
        {
            return
                PromiseExtensions.ToLegacy(
                    promiseFactory().Chain(e => e.DeferredExceptionHandler(x => Retry(x, promiseFactory)))
                                    .Transform(transformer)
                                    .ObserveException(PushErrorToSink));
        }

        public Dalvevio.Core.Compatibility.Promises.IPromise<Nothing> WrapSafe<TResponse>(Func<Promise<TResponse>> promiseFactory)
        {
            return
                promiseFactory().Chain(e => e.DeferredExceptionHandler(x => Retry(x, promiseFactory)))
                                .ObserveException(PushErrorToSink)
                                .ToNothing();
        }

        /// <summary>
        /// Logs every caught exception first, so failures that are retried still leave a warning
        /// with the exception type, its message and the expected response type.
        /// </summary>
        private Promise<TResponse> Retry<TResponse>(Exception exception, Func<Promise<TResponse>> promiseFactory)
        {
            mLogger.Warning("Caught exception {0}: {1} when expecting response {2}",
                            exception.GetType().Name,
                            exception.Message,
                            typeof (TResponse).Name);

            // Detection is by substring of the message text: only exceptions whose Message
            // contains SessionLost take the reconnect path, and everything else goes to the throw
            // at the end.
            if (exception.Message.Contains("SessionLost"))
            {
                mLogger.Info("Reconnecting.");
                // Runs strictly in sequence, each step deferred until the previous one resolves:
                // connect, then rejoin channels, then call promiseFactory again to reissue the
                // original request.
                return mSessionContext.Connector.Connect().FromLegacyPromise().Transform<Nothing>(s => s.Deferred(_ =>
                {
                    mLogger.Info("Rejoining channels.");
                    return mSessionContext.ReconnectionManager.RejoinChannels().FromLegacyPromise();
                }), null)
                                      .Transform<TResponse>(s => s.Deferred(_ => promiseFactory()), null);
            }

            // Rethrowing keeps the chain failed, so ObserveException further down still publishes
            // the error.
            throw exception;
        }

        private void PushErrorToSink(Exception exception)
        {
            mErrorSink.PublishError(exception);
        }
    }
}
