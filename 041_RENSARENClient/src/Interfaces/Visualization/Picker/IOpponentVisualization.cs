/*
 * Highlights an opponent entity, and TurnOff removes the highlight.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IOpponentVisualization : IDisposable
    {
        void VisualizeOpponent(IVisualEntity opponent);

        void TurnOff();
    }
}
