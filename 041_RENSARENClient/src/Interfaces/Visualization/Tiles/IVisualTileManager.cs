/*
 * Changes or activates the visual tile at a cell, with changes driven by a tile effect.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Tiles
{
    public interface IVisualTileManager
    {
        void TransitionTo(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect);
        void Activate(IntVector2D position);
    }
}
