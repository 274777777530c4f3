using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization
{
    /// <summary>
    /// Base class of VisualizationQueues.
    /// A VisualizationQueue has to be a VisualizationItem too. This allows for a possible chain of VisualizationQueues.
    /// </summary>
    public abstract class AVisualizationQueue : AVisualizationItem, IVisualizationQueue
    {
        /// <summary>
        /// Adds an item.
        /// </summary>
        public abstract void Enqueue(IVisualizationItem item);

        /// <summary>
        /// Returns the number of enqueued items.
        /// Even if an item is not yet executed it is already part of the <see cref="Count"/>.
        /// </summary>
        public abstract int Count { get; }
    }
}
