/*
 * Shows a spawn range on the map. Visualize resolves a SpawnPositionRange into concrete cells
 * against the map representation, then hands the same parameters to every visualization part.
 * TurnOff clears every part, and Dispose disposes every part.
 */
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Picker
{
    public class SpawnVisualization : ISpawnVisualization, IDisposable
    {
        private readonly IMapRepresentation mMapRepresentation;
        private readonly List<ISpawnRangeVisualizationPart> mVisualizationParts;

        public SpawnVisualization(IMapRepresentation mapRepresentation, params ISpawnRangeVisualizationPart [] visualizationParts)
        {
            mMapRepresentation = mapRepresentation;
            // The parts are copied into a list. If no parts are passed, every call below does
            // nothing.
            mVisualizationParts = visualizationParts.ToList();
        }

        public void Visualize(SpawnPositionRange spawnPositionRange)
        {
            // The range is resolved once per call, and the resulting cell set is shared by all
            // parts, so they draw exactly the same cells.
            var cellPositionSet = spawnPositionRange.Resolve(mMapRepresentation);
            var createVisualizationArgs = new SpawnRangeVisualizationParameters(cellPositionSet);

            foreach (var visualizationPart in mVisualizationParts)
            {
                visualizationPart.Visualize(createVisualizationArgs);
            }
        }

        public void TurnOff()
        {
            foreach (var visualizationPart in mVisualizationParts)
            {
                visualizationPart.Clear();
            }
        }

        /// <summary>
        /// The parts are disposed but not cleared first; call TurnOff before Dispose if anything is
        /// still drawn.
        /// </summary>
        public void Dispose()
        {
            foreach (var visualizationPart in mVisualizationParts)
            {
                visualizationPart.Dispose();
            }
        }
    }
}
