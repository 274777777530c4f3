/*
 * Bundles the perception changes from one detection pass with a visualization item that can be
 * attached after construction; Empty is a shared instance with no changes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class PerceptionResult
    {
        public PerceptionChanges[] Changes { get; }

        public IVisualizationItem Visualization { get; set; }

        public PerceptionResult(PerceptionChanges[] changes)
        {
            this.Changes = changes;
        }

        public static PerceptionResult Empty = new PerceptionResult(new PerceptionChanges[0]);
    }
}
