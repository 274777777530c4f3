/*
 * Base for neighborhood shapes. Subclasses list candidate neighbor positions with their
 * directions, and GetNeighbors drops positions off the grid and pairs each remaining grid cell
 * with its direction.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public abstract class ANeighborhood
    {
        protected abstract IEnumerable<NeighborPosition> GenerateNeighborPositions(IntVector2D position);

        public IEnumerable<EditableCellNeighbor> GetNeighbors(IEditableGrid grid, IEditableGridCell cell)
        {
            // The LINQ query is deferred, so generation and filtering run again on every
            // enumeration.
            return
                GenerateNeighborPositions(cell.Position).Where(np => grid.IsPositionOnGrid(np.Position.X, np.Position.Y)).
                    Select(np => new EditableCellNeighbor(grid.GetCell(np.Position), np.Direction));
        }
    }
}
