/*
 * Finds the first link in an array with the given direction, or null when no link has it.
 */
namespace RENSAREN.UnityCommons
{
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

    public static class TestGridExtensions
    {
        public static Link GetByDirection(this Link[] links, DirectionType direction)
        {
            return links.FirstOrDefault(l => l.Direction == direction);
        }
    }
}
