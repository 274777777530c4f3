/*
 * Player type with no members of its own; it differs from AIControlledPlayer only by type.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{
    public class HumanPlayer : APlayer
    {
    }
}
