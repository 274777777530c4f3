/*
 * Builds a channel object for a given name from the session's factory and records that channel's
 * description in the session's channel cache.
 */
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    internal sealed class ChannelManager : IChannelManager
    {
        private readonly SessionContext mSessionContext;

        public ChannelManager(SessionContext sessionContext)
        {
            mSessionContext = sessionContext;
        }

        public IChannel CreateLocalObject(string name)
        {
            var channelDescription = mSessionContext.Factory.GetOrCreateChannelDescription(name);
            var channel = mSessionContext.Factory.GetOrCreateChannel(channelDescription);

            // The cache holds the description, not the channel, and Add runs on every call,
            // including repeated calls with the same name.
            mSessionContext.ChannelsCache.Add(channelDescription);

            return channel;
        }
    }
}
