/*
 * Declares an empty class with no members, usable only as a marker type.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class GameWasLoadedFromSavegame
    {
       
    }
}
