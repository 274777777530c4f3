/*
 * Cover classes for grid links, with explicit int values 0 and 2 rather than consecutive ones.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum CellCoverType : int
    {
        NoCover = 0,
        Cover = 2,
    }
}
