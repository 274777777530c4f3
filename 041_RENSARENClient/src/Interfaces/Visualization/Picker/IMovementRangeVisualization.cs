/*
 * Shows the cells the active entity can reach, and TurnOff hides them.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IMovementRangeVisualization : IDisposable
    {
        void VisualizeReachableCells(IVisualEntity activeEntity);


        void TurnOff();
    }
}
