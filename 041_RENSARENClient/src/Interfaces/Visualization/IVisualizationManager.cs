/*
 * Starts the visualization, exposes its scene, and is disposable.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization {
    public interface IVisualizationManager : IDisposable {
        void Start();
        IScene Scene { get; }
    }
}
