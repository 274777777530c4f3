/*
 * An empty message type that carries no data; only its type is meaningful.
 */
namespace RENSAREN.Client.Mission
{
    public class MissionStartedMessage
    {
    }
}
