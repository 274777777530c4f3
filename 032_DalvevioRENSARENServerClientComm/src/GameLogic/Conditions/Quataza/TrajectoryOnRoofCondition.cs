/*
 * Source condition that compares the height band in which a computed trajectory ends with the band
 * that holds the ground height of the end cell. The end point is mapped to grid coordinates by its
 * X and Z, its Y is looked up in that cell's line-of-sight height data, and the cell height is
 * looked up the same way. The condition passes when the two lookups land in different bounds.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class TrajectoryOnRoofCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public TrajectoryOnRoofCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            TrajectoryResult trajectoryResult = activityParameters.SourceWorkspace.TrajectoryResult;
            // No trajectory has been computed, so there is nothing to compare and the result is
            // false.
            if (trajectoryResult == null)
            {
                return false;
            }

            Vector3D lastCellPosition = trajectoryResult.EndCellPosition;
            // Y is the height axis here, so the horizontal X and Z select the cell.
            IntVector2D lastCellCoordinates = activityParameters.GameworldInstance.RuntimeGrid.MapToCellCoordinates(new Vector2D(lastCellPosition.X, lastCellPosition.Z));

            IHeightData<CellLoSBlockingType> heightData = activityParameters.GameworldInstance.RuntimeGrid[lastCellCoordinates].GameGridCell.LineOfSightHeightData;

            //  Check, whether the Trajectory is higher than the cell below.
            HeightDataEntry<CellLoSBlockingType> targetGridBound, nextTargetGridBound;
            // Finds the height entries that enclose the trajectory's end height.
            heightData.GetBounds(lastCellPosition.Y, out targetGridBound, out nextTargetGridBound);

            // The cell's own height is looked up in the same height data, so both results are
            // comparable.
            float gridHeight = activityParameters.GameworldInstance.RuntimeGrid[lastCellCoordinates].Height;
            HeightDataEntry<CellLoSBlockingType> gridBound, nextGridBound;
            heightData.GetBounds(gridHeight, out gridBound, out nextGridBound);

            // Example: if the end height and the cell height fall between the same pair of
            // entries, both bounds match and the result is false; if a height entry separates
            // them, either bound differs and the result is true.
            return targetGridBound != gridBound || nextTargetGridBound != nextGridBound;
        }
    }
}
