
/*
 * Empty class with no members; an instance carries no data beyond its type.
 */
namespace RENSAREN.Client.Visualization.Messages
{
    public class MissionIntroFinishedMessage
    {
    }
}
