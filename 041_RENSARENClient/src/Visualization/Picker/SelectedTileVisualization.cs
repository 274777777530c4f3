/*
 * Highlights the single cell under the mouse, but only while that cell lies in the set handed over
 * by the latest Visualize call. It serves as one part of the movement, spawn and attack range
 * displays. Each Visualize stores its cell set and redraws at once, and every grid-position change
 * from the mouse tracker redraws again against the stored set. Setting the set back to null
 * switches the part off, so mouse moves do nothing until the next Visualize.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Visualization.Picker;
using IVisualEntityRegistry = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntityRegistry;

public class SelectedTileVisualization : 
    Interfaces.Visualization.Picker.IMovementRangeVisualizationPart, 
    ISpawnRangeVisualizationPart, 
    IAttackRangeVisualizationPart
{
    private readonly IVisualEntityRegistry mVisualEntityRegistry;
    private readonly IMousePositionTracker mMousePositionTracker;
    private readonly ICellVisualization mCellVisualization;
    private ICellPositionSet mReachableCells;

    public SelectedTileVisualization(IVisualEntityRegistry visualEntityRegistry, 
        IMousePositionTracker mousePositionTracker,
        ICellVisualization cellVisualization)
    {
        mVisualEntityRegistry = visualEntityRegistry;
        mMousePositionTracker = mousePositionTracker;
        mCellVisualization = cellVisualization;
        RegisterEvents(mousePositionTracker);
    }

    private void RegisterEvents(IMousePositionTracker mousePositionTracker)
    {
        mousePositionTracker.OnGridPositionChanged += OnHoverPositionChanged;
    }


    public static readonly VisualizationPrefab Prefab =
        new VisualizationPrefab(@"GUI\Prefabs\GridWalkRange_UI_Prefab", .1f, "hoverselection");

    public void Dispose()
    {
        mMousePositionTracker.OnGridPositionChanged -= OnHoverPositionChanged;
        // After unsubscribing, this part also disposes the tracker it was given.
        mMousePositionTracker.Dispose();
        Clear();
    }

    private void OnHoverPositionChanged(object sender, EventArgs args)
    {
        UpdateSelection();
    }

    public void Visualize(Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters)
    {
        mReachableCells = visualizationParameters.ReachableCells;
        UpdateSelection();
    }

    public void Visualize(SpawnRangeVisualizationParameters visualizationParameters)
    {
        mReachableCells = visualizationParameters.ReachableCells;
        UpdateSelection();
    }

    public void Visualize(SkillSelectionVisualizationParameters visualizationParameters)
    {
        // Only skills that target a tile get a hover highlight, limited to the skill's attack
        // pattern area. Any other skill clears the highlight and switches the part off.
        if (visualizationParameters.Skill.TargetsTile)
        {
            mReachableCells = visualizationParameters.SkillEvaluationResult.AttackPatternArea;
            UpdateSelection();
        }
        else
        {
            Clear();
        }
    }

    private void UpdateSelection()
    {
        if (mReachableCells == null) return;

        var gridPosition = mMousePositionTracker.GridPosition;

        // Clearing before every redraw keeps at most one highlight visible, and a mouse off the
        // grid or outside the set leaves none.
        mCellVisualization.ClearAll();

        if (mMousePositionTracker.HoveringOverGrid && mReachableCells.Contains(gridPosition))
        {
            mCellVisualization.ShowPrefab(gridPosition, Prefab);
        }
    }

    public void Clear()
    {
        mCellVisualization.ClearAll();
        mReachableCells = null;
    }
}
