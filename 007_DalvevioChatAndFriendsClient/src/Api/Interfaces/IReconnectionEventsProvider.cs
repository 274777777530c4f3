/*
 * Exposes disconnect and reconnect notifications as two read-only action properties.
 */
using Dalvevio.Core.Compatibility;

namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
    internal interface IReconnectionEventsProvider
    {
        IAotCompatibleAction Disconnected { get; }
        IAotCompatibleAction Reconnected { get; }
    }
}
