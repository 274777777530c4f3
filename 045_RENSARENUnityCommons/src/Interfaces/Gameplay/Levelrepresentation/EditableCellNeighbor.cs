/*
 * Specializes the generic cell-neighbor type for editable grid cells, passing the cell, its
 * direction and the optional not-reachable flag straight to the base constructors.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public class EditableCellNeighbor : CellNeighbor<IEditableGridCell>
    {
        public EditableCellNeighbor(IEditableGridCell cell, DirectionType direction) : base(cell, direction) { }

        public EditableCellNeighbor(IEditableGridCell cell, DirectionType direction, bool notReachable)
            : base(cell, direction, notReachable) { }
    }
}
