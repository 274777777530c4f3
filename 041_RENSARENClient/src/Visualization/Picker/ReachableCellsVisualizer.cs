/*
 * Marks every cell the active agent can reach with the grid-plane prefab, except the agent's own
 * cell, as one part of the movement range display.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Visualization.Picker;

public class ReachableCellsVisualizer : Interfaces.Visualization.Picker.IMovementRangeVisualizationPart
{
    private readonly ICellVisualization mCellVisualization;

    public ReachableCellsVisualizer(ICellVisualization cellVisualization)
    {
        mCellVisualization = cellVisualization;
    }

    public static readonly VisualizationPrefab Prefab =
        new VisualizationPrefab(@"GUI\Prefabs\GridWalkRange_UI_Prefab",
            .1f, "gridplane");

    public void Visualize(Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters)
    {
        // Except also removes duplicates, so a cell listed twice is shown once; the
        // AotCompatibleComparer decides when two cells are equal.
        var tilesToColour = visualizationParameters.ReachableCells.Except(
            new[] {visualizationParameters.ActiveAgentPosition},
            new AotCompatibleComparer<IntVector2D>());

        foreach (var cell in tilesToColour)
        {
            mCellVisualization.ShowPrefab(cell, Prefab);
        }
    }

    public void Clear()
    {
    }

    public void Dispose()
    {
        // Removes every prefab that the cell visualization is showing.
        mCellVisualization.ClearAll();
    }
}
