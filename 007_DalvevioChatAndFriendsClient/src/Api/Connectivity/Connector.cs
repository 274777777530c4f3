/*
 * Connects with the session's stored hash and reports whether the server still holds the same
 * session as on the previous connect. The answer rests on the server's session creation time,
 * which this instance keeps between calls. Each response also sets the session's account id.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;

namespace Dalvevio.ChatAndFriends.Client.Api.Connectivity
{
    internal sealed class Connector : IConnector
    {
        /// <summary>
        /// Null until the first response arrives, so on the first Connect any non-null CreatedAt
        /// yields NewSession.
        /// </summary>
        private DateTime? mServerSessionCreatedAt;

        public SessionContext SessionContext { get; private set; }

        public Connector(SessionContext sessionContext)
        {
            SessionContext = sessionContext;
        }

        public IPromise<ConnectResult> Connect()
        {
            return SessionContext.WebServices.Session.Connect(
                    SessionContext.SessionHash)
                .ForwardTo((connectionResponse) =>
                    {
                        // Example: if the previous response carried CreatedAt T1 and this one also
                        // carries T1, the result is ExistingSession. A different value T2 gives
                        // NewSession, and T2 is stored for the next comparison.
                        var result = (mServerSessionCreatedAt == connectionResponse.CreatedAt)
                            ? ConnectResult.ExistingSession
                            : ConnectResult.NewSession;

                        mServerSessionCreatedAt = connectionResponse.CreatedAt;
                        SessionContext.AccountId = connectionResponse.AccountId;

                        return result;
                    });

        }
    }

}
