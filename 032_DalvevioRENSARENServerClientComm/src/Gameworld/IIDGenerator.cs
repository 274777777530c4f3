/*
 * Hands out integer ids, one per GetNextID call.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IIDGenerator
    {
        int GetNextID();
    }
}
