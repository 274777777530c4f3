/*
 * Defines one disposable part of the movement range display, drawn from a parameter object and
 * removed by Clear.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IMovementRangeVisualizationPart : System.IDisposable
    {
        void Visualize(MovementRangeVisualizationParameters visualizationParameters);
        void Clear();
    }
}
