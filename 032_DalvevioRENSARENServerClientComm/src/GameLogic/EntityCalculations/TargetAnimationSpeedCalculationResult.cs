/*
 * Visualization-only result that asks the factory for a movement speed change visualization on the
 * target, using the stored animation speed; it changes no game state itself.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
	public class TargetAnimationSpeedCalculationResult : ACalculationResult
	{
		private readonly float mAnimationSpeed;

		public TargetAnimationSpeedCalculationResult(Entity target, float animationSpeed) : base(target)
		{
			this.mAnimationSpeed = animationSpeed;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateMovementSpeedChangeVisualization(this.Target, this.mAnimationSpeed);
		}
	}
}
