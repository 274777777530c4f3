using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// The resolved cells of a spawn range, shared by all parts that show it.
    /// </summary>
    public class SpawnRangeVisualizationParameters
    {
        public ICellPositionSet ReachableCells { get; private set; }

        public SpawnRangeVisualizationParameters(ICellPositionSet reachableCells)
        {
            ReachableCells = reachableCells;
        }
    }
}
