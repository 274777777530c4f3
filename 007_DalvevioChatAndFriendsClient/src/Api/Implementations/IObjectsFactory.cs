/*
 * Declares two ways to obtain a session-bound caching factory: one from a session context, and one
 * from a message sink combined with an existing caching factory.
 */
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Messaging;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal interface IObjectsFactory
    {
        ISessionBoundObjectsCachingFactory CreateSessionBoundObjectsFactory(SessionContext sessionContext);

        ISessionBoundObjectsCachingFactory CreateSessionBoundObjectsCachingFactory(IMessageSink messageDispatcher,
            ISessionBoundObjectsCachingFactory sessionBoundObjectsCachingFactory);
    }
}
