/*
 * Shows where the active entity can move by working out its reachable cells once and handing the
 * same result to every visualization part. The map representation turns the entity's world
 * position into a cell and expands that cell by the entity's movement range. All parts then draw
 * from that one parameter object. TurnOff and Dispose forward Clear and Dispose to each part, in
 * the order the parts were passed to the constructor.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Picker;
using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;

public class MovementRangeVisualization : Interfaces.Visualization.Picker.IMovementRangeVisualization
{
    private readonly IMapRepresentation mMapRepresentation;
    private readonly Interfaces.Visualization.Picker.IMovementRangeVisualizationPart[] mMovementRangeVisualizationParts;

    public MovementRangeVisualization(IMapRepresentation mapRepresentation,
        params Interfaces.Visualization.Picker.IMovementRangeVisualizationPart[] visualizationParts)
    {
        mMapRepresentation = mapRepresentation;
        mMovementRangeVisualizationParts = visualizationParts;
    }

    public void VisualizeReachableCells(IVisualEntity activeEntity)
    {
        // A null entity leaves whatever the parts currently show untouched; nothing is computed or
        // cleared.
        if (activeEntity == null) return;

        Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters = CreateVisualizationParameters(activeEntity);

        foreach (Interfaces.Visualization.Picker.IMovementRangeVisualizationPart visualizationPart in mMovementRangeVisualizationParts)
        {
            visualizationPart.Visualize(visualizationParameters);
        }
    }

    private Interfaces.Visualization.Picker.MovementRangeVisualizationParameters CreateVisualizationParameters(IVisualEntity activeEntity)
    {
        var origin = mMapRepresentation.GetCellCoordinates(activeEntity.WorldPosition);
        // The origin cell is passed along on its own so a part can treat the entity's cell apart
        // from the rest of the range, as ReachableCellsVisualizer does by skipping it.
        var reachableCells = mMapRepresentation.GetReachableCells(origin, activeEntity.MovementRange);
        var visualizationParameters = new Interfaces.Visualization.Picker.MovementRangeVisualizationParameters(reachableCells, origin);
        return visualizationParameters;
    }

    public void TurnOff()
    {
        foreach (Interfaces.Visualization.Picker.IMovementRangeVisualizationPart visualizationPart in mMovementRangeVisualizationParts)
        {
            visualizationPart.Clear();
        }
    }

    public void Dispose()
    {
        foreach (Interfaces.Visualization.Picker.IMovementRangeVisualizationPart visualizationPart in mMovementRangeVisualizationParts)
        {
            visualizationPart.Dispose();
        }
    }
}
