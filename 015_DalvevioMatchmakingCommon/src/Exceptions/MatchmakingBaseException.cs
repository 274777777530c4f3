/*
 * Shared base that lets one catch block handle both matchmaking exception types.
 */
using System;
using Dalvevio.Matchmaking.Common.Enums;

namespace Dalvevio.Matchmaking.Common.Exceptions
{
    public class MatchmakingBaseException : Exception
    {
        public MatchmakingBaseException()
        {
        }
    }
}
