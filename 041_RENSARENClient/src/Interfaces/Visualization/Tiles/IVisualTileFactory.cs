/*
 * Creates the visual tile for a grid cell.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Tiles
{
    public interface IVisualTileFactory
    {
        IVisualTile Create(IntVector2D position);
    }
}
