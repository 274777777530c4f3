using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    /// <summary>
    /// Geometrical are which covers at least one full gridcell, but could potentially more
    /// </summary>
    public interface ICellArea
    {
        /// <summary>
        /// Tests whole cell positions, so an area always counts as covering at least one full cell.
        /// </summary>
        bool Contains(IntVector2D position);
    }
}
