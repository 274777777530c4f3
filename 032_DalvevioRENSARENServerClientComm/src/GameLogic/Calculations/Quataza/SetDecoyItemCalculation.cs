/*
 * Queues a source result whose only effect is a visualization item. The item sets the activity's
 * executing entity as the selected decoy item of the source entity; no game logic state changes
 * here.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetDecoyItemCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ResultBuilder.AddSourceResult(new SetDecoyItemCalculationResult(activityParameters.Source, activityParameters.ExecutingEntity));
        }
    }

    public class SetDecoyItemCalculationResult : ACalculationResult
    {
        /// <summary>
        /// The executing entity from the activity, passed to the visualization factory together
        /// with the target.
        /// </summary>
        private Entity mItem;

        public SetDecoyItemCalculationResult(Entity target, Entity item) : base(target)
        {
            this.mItem = item;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateSetSelectedDecoyItem(Target, mItem);
        }
    }
}
