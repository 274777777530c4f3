using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// Shows the highlights of the current selection mode; its owner disposes it with the mission.
    /// </summary>
    public interface ISelectionVisualization : IDisposable
    {
    }
}
