/*
 * Minimal grid cell contract: an integer position and an integer id.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IGridCell
    {
        IntVector2D Position { get; }

        int Id { get; }
    }
}
