/*
 * A debug-only result that returns a visualization queue of two deferred steps: waiting for a
 * debug key, then destroying the bullet simulation markers. Both are registered as skill end
 * items.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BulletDistributionDebugEndCalculationResult : ACalculationResult
    {
        public BulletDistributionDebugEndCalculationResult(Entity target) : base(target)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationSection = new VisualizationQueue("");
            // The factory calls sit inside ThenDo delegates, so they run as the queue advances
            // rather than here. The wait is registered before the destruction, so the markers stay
            // visible until the key is pressed.
            visualizationSection.ThenDo(delegate
            {
                visualizationItemFactory.AddSkillEndItem(visualizationItemFactory.CreateWaitForDebugKey());
            });
            visualizationSection.ThenDo(delegate
            {
                visualizationItemFactory.AddSkillEndItem(visualizationItemFactory.DestroyBulletSimulationVisualization());
            });
            return visualizationSection;
        }
    }
}
