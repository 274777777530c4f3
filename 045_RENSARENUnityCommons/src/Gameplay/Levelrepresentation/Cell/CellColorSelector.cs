/*
 * Picks a two-part color offset for a grid cell. The x part selects a green, yellow or red column
 * from the cell's walkability or cover type, and the y part shifts by a fixed amount when the cell
 * is in the current selection or selection area.
 */
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell
{
    public class CellColorSelector
    {
        private const float GREEN_X_OFFSET = 0.0f,
                            YELLOW_X_OFFSET = 0.5f,
                            RED_X_OFFSET = 1.0f,
                            SELECTED_Y_OFFSET = -0.75f;

        private readonly Selection mSelection;
        private readonly SelectionArea mSelectionArea;

        public CellColorSelector(Selection selection, SelectionArea selectionArea)
        {
            mSelection = selection;
            mSelectionArea = selectionArea;
        }

        public Vector2 GetColorOffset(IEditableGridCell cell, GridVisualizationType visualizationType)
        {
            // Example: a selected HalfCover cell in a cover visualization gives (0.5, -0.75). An
            // unselected non-walkable cell under WalkableCells gives (1.0, 0).
            var xOffset = GetBaseColor(cell, visualizationType);
            var yOffset = IsSelected(cell.Position) ? SELECTED_Y_OFFSET : 0.0f;

            return new Vector2(xOffset, yOffset);
        }

        private float GetBaseColor(IEditableGridCell cell, GridVisualizationType visualizationType)
        {
            // Any visualization type other than WalkableCells uses the cover coloring.
            return visualizationType == GridVisualizationType.WalkableCells ? GetBaseColorForWalkableType(cell) : GetBaseColorForCoverType(cell);
        }

        private float GetBaseColorForWalkableType(IEditableGridCell cell)
        {
            return cell.WalkableType == Core.Compability.Interfaces.Gameplay.Levelrepresentation.CellWalkableType.Walkable ? GREEN_X_OFFSET : RED_X_OFFSET;
        }

        private float GetBaseColorForCoverType(IEditableGridCell cell)
        {
            // Every cover type other than HalfCover and FullCover, NoCover included, maps to
            // green.
            switch (cell.CoverType)
            {
                case Core.Compability.Interfaces.Gameplay.Levelrepresentation.CellCoverType.HalfCover:
                    return YELLOW_X_OFFSET;
                case Core.Compability.Interfaces.Gameplay.Levelrepresentation.CellCoverType.FullCover:
                    return RED_X_OFFSET;
                default:
                    return GREEN_X_OFFSET;
            }
        }

        private bool IsSelected(IntVector2D position)
        {
            // The position counts as selected if either the selection or the area holds it.
            return mSelection.IsSelected(position) || mSelectionArea.IsInArea(position.X, position.Y);
        }
    }
}
