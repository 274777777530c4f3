/*
 * Queues visualization items inside an updatable system, either ready-made or built later by a
 * factory function. Start and Stop control the queue.
 */
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    public interface IContinuosVisualizationItemQueue : IUpdatableSystem
    {
        void Enqueue(IVisualizationItem visualizationItem);

        void Stop();

        void Start();

        void EnqueueLazy(Func<IVisualizationItem> createFunc);
    }
}
