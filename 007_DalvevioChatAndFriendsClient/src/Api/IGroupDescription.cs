/*
 * Read-only group description: numeric id, name, persistence flag, capacity, observable
 * participants and the name of the group's channel.
 */
using Dalvevio.Core.Compatibility.Collections;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public interface IGroupDescription
    {
        int Id { get; }
        string GroupName { get; }
        bool IsPersistent { get; }
        int Capacity { get; }
        IObservableEnumerable<IUser> Participants { get; }
        string ChannelName { get; }
    }
}
