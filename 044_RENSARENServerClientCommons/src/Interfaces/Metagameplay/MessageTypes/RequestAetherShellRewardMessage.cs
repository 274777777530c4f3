/*
 * Holds no data, so one shared, read-only static Instance can stand in for every such request.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestAetherShellRewardMessage
    {
        public static readonly RequestAetherShellRewardMessage Instance = new RequestAetherShellRewardMessage();
    }
}
