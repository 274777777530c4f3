using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace RENSAREN.Client.Visualization.Picker
{
    /// <summary>
    /// Shows on a map, which cells are reachable by an entity.
    /// </summary>
    public interface IMovementRangeVisualizationPart : IDisposable
    {
        /// <summary>
        /// The second parameter is a set of flags, despite its name.
        /// </summary>
        void Visualize(MovementRangeVisualizationParameters visualizationParameters, MovementRangeFlags activeEntity);
        void Clear();
    }
}
