/*
 * Updatable queue of visualization items that can be started and stopped. EnqueueLazy takes a
 * factory function and a debug hint instead of a ready item.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public interface IContinuousVisualizationItemQueue : IUpdatableSystem
    {
        void Stop();

        void Start();

        void EnqueueLazy( Func<IVisualizationItem> createFunc, string debugHint );
        void Enqueue( IVisualizationItem visualizationItem );
    }
}
