/*
 * Grid cell extended with a walkable flag, a cover level and the cells reachable from it.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    public interface IGameGridCell : IGridCell {
        bool IsWalkable { get; }
        CellCoverType CoverType { get; }
        IEnumerable<IGameGridCell> ReachableCells { get; }
    }
}
