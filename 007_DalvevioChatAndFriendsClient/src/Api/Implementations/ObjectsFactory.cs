/*
 * Builds the two layers of the session's object factory. SessionBoundObjectsFactory constructs the
 * model objects and gets a group-data serializer built on a JsonFx serializer.
 * SessionBoundObjectsCachingFactory wraps another factory and hands back cached instances.
 */
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations {
    internal sealed class ObjectsFactory : IObjectsFactory {
        public ISessionBoundObjectsCachingFactory CreateSessionBoundObjectsCachingFactory(
            IMessageSink messageDispatcher, ISessionBoundObjectsCachingFactory sessionBoundObjectsCachingFactory) {
            return new SessionBoundObjectsCachingFactory(messageDispatcher, sessionBoundObjectsCachingFactory);
        }

        public ISessionBoundObjectsCachingFactory CreateSessionBoundObjectsFactory(SessionContext sessionContext) {
            return new SessionBoundObjectsFactory(sessionContext, new GroupDataSerializer(new JsonFxSerializer(false)));
        }
    }
}
