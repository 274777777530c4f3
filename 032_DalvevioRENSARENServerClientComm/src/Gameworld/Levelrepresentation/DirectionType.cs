/*
 * Eight compass directions as bit values, where each diagonal is the sum of its two neighbours,
 * e.g. NorthEast 3 = North 1 + East 2.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum DirectionType
    {
        NorthWest = 9,
        West = 8,
        North = 1,
        NorthEast = 3,
        East = 2,
        SouthEast = 6,
        South = 4,
        SouthWest = 12,
    }
}
