/*
 * Collector that returns its recorded items as a single visualization queue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class VisualizationItemCollector : VisualizationUnitCollector
    {
        public VisualizationItemCollector(IGameworldInstance gameworldInstance) : base(gameworldInstance)
        {
        }

        /// <summary>
        /// Returns null when nothing was recorded, otherwise a queue in recording order. Because it
        /// calls FetchResult, it may be called only once per collector.
        /// </summary>
        public IVisualizationQueue FetchVisualizationQueue()
        {
            VisualizationQueue returnQueue = null;
            foreach (var identifiableVisualization in FetchResult().Visualizations)
            {
                returnQueue = returnQueue ?? new VisualizationQueue(string.Empty);
                returnQueue.Enqueue(identifiableVisualization.Visualization);
            }
            return returnQueue;
        }
    }
}
