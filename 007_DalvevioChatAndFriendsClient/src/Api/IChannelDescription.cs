/*
 * Read-only view of a channel: its name and an observable collection of the users in it.
 */
using Dalvevio.Core.Compatibility.Collections;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public interface IChannelDescription
    {
        string Name { get; }
        IObservableEnumerable<IUser> Participants { get; }
    }
}
