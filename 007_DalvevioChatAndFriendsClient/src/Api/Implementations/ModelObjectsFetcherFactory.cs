/*
 * Creates a new ModelObjectsFetcher bound to the given session context on every Create call.
 */
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations {
    internal sealed class ModelObjectsFetcherFactory : IModelObjectsFetcherFactory {
        #region IModelObjectsFetcherFactory Members

        public IModelObjectsFetcher Create(SessionContext sessionContext) {
            return new ModelObjectsFetcher(sessionContext);
        }
        #endregion
    }
}
