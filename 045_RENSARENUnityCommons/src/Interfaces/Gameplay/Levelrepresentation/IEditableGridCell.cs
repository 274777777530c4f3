/*
 * Extends a grid cell with editable cover and walkable types, a settable height, and reachability
 * of its neighbors by direction.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public interface IEditableGridCell : IGridCell
    {
        CellCoverType CoverType { get; }
        CellWalkableType WalkableType { get; }
        float Height { get; set; }

        /// <summary>
        /// Cover and walkable types are set together in one call, while their getters are
        /// read-only.
        /// </summary>
        void SetCellType(CellCoverType coverType, CellWalkableType walkableType);

        IEnumerable<EditableCellNeighbor> ReachableCells { get; }
        IEnumerable<EditableCellNeighbor> NonReachableCells { get; }
        bool IsPathLocked(DirectionType direction);
        void SetNeighborReachable(EditableCellNeighbor neighbor);
        void SetNeighborNotReachable(EditableCellNeighbor neighbor);

        void CopySamplingPropertiesTo(IEditableGridCell other);
    }
}
