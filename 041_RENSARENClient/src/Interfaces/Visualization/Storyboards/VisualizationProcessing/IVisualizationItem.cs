/*
 * Defines a visualization step that runs and then signals completion through a callback.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing
{
    public interface IVisualizationItem
    {
        void Execute(Action callback);
    }

    public interface IVisualizationQueue : IVisualizationItem
    {
        /// <summary>
        /// Enqueue returns an IVisualizationQueue, so calls can be chained.
        /// </summary>
        IVisualizationQueue Enqueue(IVisualizationItem item);
    }
}
