/*
 * Selector functions that turn a server result into the value a caller wants: the carried result,
 * an empty Nothing, or a join outcome.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    internal static class PeelingSelectors
    {
        public static T GetResult<T>(ServerResult<T> p)
        {
            return p.Result;
        }

        public static Nothing GetNothing(ServerResult p)
        {
            return new Nothing();
        }

        public static JoinResult Join(ServerResult p)
        {
            // Code 0 maps to Ok, and every other code, for example 3, maps to Denied.
            return new JoinResult(p.Code == 0 ? JoinResultCode.Ok : JoinResultCode.Denied);
        }
    }
}
