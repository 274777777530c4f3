/*
 * Declares a factory that builds a model-object fetcher bound to one session context.
 */
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal interface IModelObjectsFetcherFactory
    {
        IModelObjectsFetcher Create(SessionContext sessionContext);
    }
}
