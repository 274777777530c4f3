/*
 * Defines one disposable part of the spawn range display, drawn from parameters and removed by
 * Clear.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISpawnRangeVisualizationPart : IDisposable
    {
        void Visualize(SpawnRangeVisualizationParameters visualizationParameters);
        void Clear();
    }
}
