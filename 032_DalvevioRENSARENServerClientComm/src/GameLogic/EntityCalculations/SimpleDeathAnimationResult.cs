/*
 * Internal result that changes no state and asks the visualization factory for a simple death
 * animation on its target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	class SimpleDeathAnimationResult : ACalculationResult
	{
		public SimpleDeathAnimationResult(Entity target) : base(target)
		{
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateSimpleDeathAnimationVisualizationItem(this.Target);
		}
	}
}
