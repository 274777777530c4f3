/*
 * Overrides only the visualization: it queues the world-map pathfinding visualization item.
 * HideNodeGroupCalculation appends it once after its per-node results.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using RENSAREN.ServerClientCommons.GameLogic.Visualization;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

    public class UpdatePrecaclculatedNodeGraphPathsCalculationResult : ACalculationResult
    {
        /// <summary>
        /// The target may be null, which is what the group hide calculation passes.
        /// </summary>
        public UpdatePrecaclculatedNodeGraphPathsCalculationResult(Entity target) : base(target)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return new VisualizationQueue("").Then(visualizationItemFactory.CreateWorldMapNodeGraphPathfindingVisualizationItem());
        }
    }
}
