/*
 * Walkability of a grid cell; the default value is Walkable, and Unassigned is a third state.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum CellWalkableType
    {
        Walkable = 0,
        NotWalkable = 1,
        Unassigned = 2,
    }
}
