/*
 * Reacts to losing and regaining the server connection, and decides whether an error counts as a
 * connectivity failure. On disconnect it stops the session's message polling and then raises
 * Disconnected. On reconnect it restarts polling before raising Reconnected, so handlers already
 * see the new polling state. RejoinChannels replays the session's joined-channel list as a chain
 * of join calls. The classification methods let callers decide whether a failed request should
 * start this cycle or be treated as an ordinary error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Connectivity {
    internal sealed class ReconnectionManager : IReconnectionManager, IReconnectionEventsProvider {
        public SessionContext SessionContext { get; private set; }
        public IAotCompatibleAction Disconnected { get; private set; }
        public IAotCompatibleAction Reconnected { get; private set; }

        /// <summary>
        /// Only these three transport statuses count as a lost connection; any other
        /// WebExceptionStatus, such as a protocol error, is not matched by
        /// IsCommonConnectivityIssue.
        /// </summary>
        private static readonly HashSet<WebExceptionStatus> sConnectivityIssues = new HashSet<WebExceptionStatus> {
            WebExceptionStatus.NameResolutionFailure,
            WebExceptionStatus.ConnectFailure,
            WebExceptionStatus.Timeout,
        };

        /// <summary>
        /// Relative URI that IsConnectRequest compares against to recognise the connect call
        /// itself.
        /// </summary>
        private static readonly Uri sConnectUri = new Uri("session/connect", UriKind.Relative);

        public ReconnectionManager(SessionContext sessionContext, IAotCompatibleAction disconnected, IAotCompatibleAction reconnected) {
            SessionContext = sessionContext;
            Disconnected = disconnected;
            Reconnected = reconnected;
        }

        #region IReconnectionManager Members

        public void OnDisconnected() {
            SessionContext.Dispatcher.StopPolling();
            Disconnected.Invoke();
        }

        public void OnReconnected() {
            SessionContext.Dispatcher.StartPolling();
            Reconnected.Invoke();
        }

        /// <summary>
        /// Folds JoinedChannels into one promise chain that starts from an already-resolved
        /// promise, so an empty list returns that resolved promise at once. Each channel's Join is
        /// attached to the previous link with FollowedBy, and the last link is returned. A Denied
        /// result is logged and turned into Nothing like any other result, so one denied channel
        /// does not stop the channels after it.
        /// </summary>
        public IPromise<Nothing> RejoinChannels() {
            IPromise<Nothing> promise = new Promise<Nothing>().Set(new Nothing());
            return SessionContext.JoinedChannels.Aggregate(
                promise,
                (current, channel) => {
                    var joined = new Promise<Nothing>();
                    current.FollowedBy(nothing => SessionContext.WebServices.Channels.Join(channel), joined, joinResult => {
                    if (joinResult.Code == JoinResultCode.Denied)
                        SessionContext.Services.Logger.Error("Channel with name '{0}' denied to rejoin", channel);
                    return new Nothing();
                });
                    return joined;
                });
        }

        /// <summary>
        /// Both checks are always evaluated, and the exception's Message is read, so the argument
        /// must be non-null. For a non-WebException the as cast gives null, and only the text test
        /// can match: a plain exception whose message contains "SessionLost" returns true.
        /// </summary>
        public bool IsConnectivityException(Exception exception) {
            bool[] checks = {
                IsSessionLostIssue(exception),
                IsConnectivityException(exception as WebException),
            };

            return checks.Any(b => b);
        }

        public bool IsConnectivityException(WebException webException) {
            if (webException == null) {
                return false;
            }

            return IsCommonConnectivityIssue(webException);
        }
        #endregion

        /// <summary>
        /// Case-sensitive substring test on the message, applied to any exception type.
        /// </summary>
        private static bool IsSessionLostIssue(Exception webException) {
            return webException.Message.Contains("SessionLost");
        }

        private static bool IsCommonConnectivityIssue(WebException webException) {
            return sConnectivityIssues.Contains(webException.Status);
        }

        /// <summary>
        /// Uses Uri equality against the relative connect URI.
        /// </summary>
        public bool IsConnectRequest(Uri uri) {
            return (uri == sConnectUri);
        }
    }
}
