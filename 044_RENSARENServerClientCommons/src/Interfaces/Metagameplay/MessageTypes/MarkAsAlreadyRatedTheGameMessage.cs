/*
 * Has no members; its type alone stands for marking the game as already rated.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class MarkAsAlreadyRatedTheGameMessage
    {

    }
}
