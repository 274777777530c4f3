/*
 * Player type with no members of its own; it differs from HumanPlayer only by type.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{
    public class AIControlledPlayer : APlayer
    {
    }
}
