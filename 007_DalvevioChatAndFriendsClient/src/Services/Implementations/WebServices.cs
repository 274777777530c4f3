/*
 * Groups the service objects a client uses (error provider, session, friendship, channels, groups
 * and group data) as settable properties, so one instance can be filled and passed around as a
 * whole.
 */
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    [DataOnlyObject]
    internal sealed class WebServices
    {
        public IErrorProvider ErrorProvider { get; set; }

        public ISessionService Session { get; set; }

        public IFriendshipService Friendship { get; set; } 

        public IChannelsService Channels { get; set; }

        public IGroupsService Groups { get; set; }

        public IGroupDataService GroupData { get; set; }
    }
}
