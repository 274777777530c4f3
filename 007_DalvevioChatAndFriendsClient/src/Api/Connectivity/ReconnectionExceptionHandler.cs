using System;

using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Connectivity
{
    /// <summary>
    /// Decides, for a failed request, whether to rethrow it or repeat it after reconnecting. The
    /// two flags are cleared once the reconnect is reported, so each disconnect episode is tracked.
    /// </summary>
    internal sealed class ReconnectionExceptionHandler : IExceptionHandler
    {
        public Dalvevio.ChatAndFriends.Client.Api.SessionRelated.SessionContext SessionContext { get; private set; }

        private ILogger Logger { get { return SessionContext.Services.Logger; } }
        private bool mIsDisconnected = false;
        private bool mIsConnectSucceeded = false;

        public ReconnectionExceptionHandler(SessionRelated.SessionContext sessionContext)
        {
            SessionContext = sessionContext;
        }

        public IPromise<ProcessingOption> OnExceptionAsync(Uri uri, [NotNull] Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException("exception");

            var promise = new Promise<ProcessingOption>();

            Logger.Debug("ReconnectionExceptionHandler received exception: {0} \"{1}\"", exception.GetType().Name, exception.Message);
            // Only connectivity failures are recovered. Any other exception goes back to the
            // caller unchanged.
            if (!SessionContext.ReconnectionManager.IsConnectivityException(exception))
            {
                Logger.Debug("Exception is NO connectivity exception. Rethrowing exception.");
                return promise.Set(ProcessingOption.RethrowException);
            }
            // A failing Connect request is repeated directly. Reconnecting from here would call
            // Connect again from inside a Connect failure.
            if (SessionContext.ReconnectionManager.IsConnectRequest(uri))
            {
                Logger.Debug("Repeating Connect request.");
                return promise.Set(ProcessingOption.RepeatRequest);
            }

            // The disconnect is reported to the manager only on the first connectivity failure,
            // even when many requests fail together.
            if (!mIsDisconnected)
            {
                Logger.Warning("Disconnect detected.");
                SessionContext.ReconnectionManager.OnDisconnected();
                mIsDisconnected = true;
            }

            Logger.Debug("Trying to reconnect.");
            // The original request is repeated only after Connect resolves, and
            // ReactToConnectResult sets the option from the result.
            return SessionContext.Connector.Connect().ForwardTo(promise, ReactToConnectResult);
        }

        /// <summary>
        /// Error rethrows the original exception. Every other result, including any value not
        /// listed, repeats the request.
        /// </summary>
        private void ReactToConnectResult(ConnectResult connect, Promise<ProcessingOption> promise)
        {
            switch (connect)
            {
                case ConnectResult.Error:
                    Logger.Error("Connect() failed");
                    promise.Set(ProcessingOption.RethrowException);
                    return;
                // A new session has no channel memberships, so the channels must be joined again
                // before the repeated request runs. A failed rejoin still repeats it, as a denied
                // channel does.
                case ConnectResult.NewSession:
                    mIsConnectSucceeded = true;
                    Logger.Info("Connect() returns 'NewSession'. Rejoining channels");
                    SessionContext.ReconnectionManager.RejoinChannels()
                        .Then(p => promise.Set(ProcessingOption.RepeatRequest))
                        .OnError(p => promise.Set(ProcessingOption.RepeatRequest));
                    return;
                case ConnectResult.ExistingSession:
                    mIsConnectSucceeded = true;
                    Logger.Info("Connect() returns 'ExistingSession'");
                    break;
            }
            promise.Set(ProcessingOption.RepeatRequest);
        }

        /// <summary>
        /// OnReconnected fires only after a disconnect was seen and a Connect succeeded. Both
        /// flags are then reset, so it fires once per disconnect.
        /// </summary>
        public void RequestSucceeded(Uri uri)
        {
            if (!mIsDisconnected)
                return;
            if (!mIsConnectSucceeded)
                return;
            mIsDisconnected = false;
            mIsConnectSucceeded = false;
            SessionContext.ReconnectionManager.OnReconnected();
        }
    }
}
