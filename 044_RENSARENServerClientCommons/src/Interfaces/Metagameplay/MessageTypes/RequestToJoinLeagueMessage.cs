/*
 * Stateless league join request; the shared static Instance is created once at type initialization
 * and, being readonly, never replaced.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestToJoinLeagueMessage
    {
        public static readonly RequestToJoinLeagueMessage Instance = new RequestToJoinLeagueMessage();
    }
}
