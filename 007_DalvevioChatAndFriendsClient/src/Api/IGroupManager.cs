/*
 * Builds the client-side group object from the server's group data and an already created channel.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    internal interface IGroupManager
    {
        IGroup CreateLocalObject(GroupData serverResponse, IChannel channel);
    }
}
