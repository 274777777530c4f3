/*
 * Eight directions: the four cardinals come first (values 0 to 3), then the four diagonals (4 to
 * 7).
 */
namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    public enum DirectionType
    {
        West,
        North,
        East,
        South,
        NorthWest,
        NorthEast,
        SouthEast,
        SouthWest
    }
}
