/*
 * Shows an opponent by converting its world position to map cell coordinates once and handing the
 * same parameters to each visualization part in the order they were passed in; turning off clears
 * every part, and disposing disposes every part.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Picker
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class OpponentVisualization : IOpponentVisualization
    {
        private readonly IMapRepresentation mMapRepresentation;
        private readonly IOpponentVisualizationPart[] mVisualizationParts;

        /// <summary>
        /// The params array may be empty, in which case no method does anything beyond the
        /// coordinate lookup in VisualizeOpponent.
        /// </summary>
        public OpponentVisualization(IMapRepresentation mapRepresentation, params IOpponentVisualizationPart[] visualizationParts)
        {
            mMapRepresentation = mapRepresentation;
            mVisualizationParts = visualizationParts;
        }

        public void VisualizeOpponent(IVisualEntity opponent)
        {
            var parameters = new OpponentVisualizationParameters(mMapRepresentation.GetCellCoordinates(opponent.WorldPosition));
            foreach (IOpponentVisualizationPart part in mVisualizationParts)
            {
                part.Visualize(parameters);
            }
        }

        public void TurnOff()
        {
            foreach (IOpponentVisualizationPart part in mVisualizationParts)
            {
                part.Clear();
            }
        }

        public void Dispose()
        {
            foreach (IOpponentVisualizationPart part in mVisualizationParts)
            {
                part.Dispose();
            }
        }
    }
}
