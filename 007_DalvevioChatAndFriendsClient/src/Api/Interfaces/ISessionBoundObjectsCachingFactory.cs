/*
 * Declares get-or-create operations that map names, descriptions, and user, group and invitation
 * data to client model objects.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
    internal interface ISessionBoundObjectsCachingFactory
    {
        IChannel GetOrCreateChannel(IChannelDescription description);
        IChannelDescription GetOrCreateChannelDescription(string name);
        IFriend GetOrCreateFriend(UserData friendUserData);
        IUser GetOrCreateUser(UserData userData);
        /// <summary>
        /// Building a group needs both its description and a channel object, so the channel must be
        /// obtained first, for example through GetOrCreateChannel.
        /// </summary>
        IGroup GetOrCreateGroup(IGroupDescription groupDescription, IChannel channel);
        IGroupDescription GetOrCreateGroupDescription(GroupData groupData);
        IInvitation GetOrCreateInvitation(InvitationData invitationData);
    }
}
