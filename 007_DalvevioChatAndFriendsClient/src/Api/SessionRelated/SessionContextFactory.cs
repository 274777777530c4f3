/*
 * Creates and wires a SessionContext for a session hash. The context object exists before anything
 * else, because the reconnection manager and the configured web service factory both receive it
 * while its fields are still unset. The message dispatcher pulls messages through the new web
 * services' Session.LoadMessages. The context's managers, caches, dispatcher and factory are then
 * assigned, and the Session facade is built last, once every field is set.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.ChatAndFriends.Client.Api.Connectivity;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Collections;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated
{
    internal sealed class SessionContextFactory : ISessionContextFactory
    {
        internal StaticServices Services { get; private set; }

        public SessionContextFactory(StaticServices services)
        {
            this.Services = services;
        }

        public SessionContext Create(Guid sessionHash)
        {
            var context = new SessionContext();
            var reconnectionManager = new ReconnectionManager(context, new AotCompatibleAction(), new AotCompatibleAction());
            // The factory gets the context before SessionHash and the other fields are assigned;
            // the factories in this document only pass it on to constructors.
            WebServices webServices = Services.WebServiceFactory.Create(context);
            IMessageDispatcher messageDispatcher = CreateMessageDispatcher(webServices);
            
            context.SessionHash = sessionHash;
            context.Services = Services;
            context.TimeProvider = new Dalvevio.Core.Compatibility.TimeProvider();
            context.JoinedChannels = new List<string>();
            // This must be assigned before the three caches below, because they bind its
            // GetGroups, GetFriends and GetChannelDescriptions methods as delegates at that point.
            context.ModelObjectsFetcher = Services.ModelObjectsFetcherFactory.Create(context);
            context.GroupsManager = new GroupManager(context);
            context.ChannelManager = new ChannelManager(context);
            context.Connector = new Connector(context);
            // Each cache starts empty and fetches its contents lazily on first enumeration or
            // subscription.
            context.GroupsCache = Services.ObservableEnumerableFactory.CreateCaching(new IGroup[] {}, context.ModelObjectsFetcher.GetGroups);
            context.FriendsCache = Services.ObservableEnumerableFactory.CreateCaching(new IFriend[] {}, context.ModelObjectsFetcher.GetFriends);
            context.ChannelsCache = Services.ObservableEnumerableFactory.CreateCaching(new IChannelDescription[] { }, context.ModelObjectsFetcher.GetChannelDescriptions);
            context.WebServices = webServices;
            context.Dispatcher = messageDispatcher;
            context.ReconnectionManager = reconnectionManager;
            // One ReconnectionManager object fills both roles.
            context.ReconnectionEventsProvider = reconnectionManager;
            context.Factory = CreateSessionBoundObjectsCachingFactory(messageDispatcher, context);
            context.Session = new Api.Implementations.Session(context);

            return context;
        }

        private IMessageDispatcher CreateMessageDispatcher(WebServices webServices)
        {
            return Services.DispatcherFactory.Create(webServices.Session.LoadMessages);
        }

        private ISessionBoundObjectsCachingFactory CreateSessionBoundObjectsCachingFactory(IMessageDispatcher messageDispatcher, SessionContext sessionContext)
        {
            // The cast requires the dispatcher from DispatcherFactory to also implement
            // IMessageSink; otherwise it throws InvalidCastException.
            return Services.ObjectsFactory.CreateSessionBoundObjectsCachingFactory((IMessageSink)messageDispatcher,
                Services.ObjectsFactory.CreateSessionBoundObjectsFactory(sessionContext));
        }
    }
}
