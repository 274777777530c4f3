/*
 * Builds the client-side channel object for a given channel name.
 */
namespace Dalvevio.ChatAndFriends.Client.Api
{
    internal interface IChannelManager
    {
        IChannel CreateLocalObject(string name);
    }
}
