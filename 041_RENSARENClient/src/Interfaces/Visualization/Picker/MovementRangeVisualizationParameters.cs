using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// The reachable cells of the active agent and the cell it stands on, computed once and shared
    /// by all parts that show the movement range.
    /// </summary>
    public class MovementRangeVisualizationParameters
    {
        public ICellPositionSet ReachableCells { get; private set; }
        public IntVector2D ActiveAgentPosition { get; private set; }

        public MovementRangeVisualizationParameters(ICellPositionSet reachableCells, IntVector2D activeAgentPosition)
        {
            ReachableCells = reachableCells;
            ActiveAgentPosition = activeAgentPosition;
        }
    }
}
