/*
 * Defines one disposable part of the opponent highlight, drawn from parameters and removed by
 * Clear.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IOpponentVisualizationPart : IDisposable
    {
        void Visualize(OpponentVisualizationParameters visualizationParameters);
        void Clear();
    }
}
