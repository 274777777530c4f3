/*
 * Acts on visualization only. It produces an item that shows or hides step sound visualization for
 * the target, using the flag stored at construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetShowStepSoundVisualizationCalculationResult : ACalculationResult
	{
		private readonly bool mShowStepSoundVisualization;

		public SetShowStepSoundVisualizationCalculationResult(Entity entity, bool showStepSoundVisualization)
			: base(entity)
		{
			mShowStepSoundVisualization = showStepSoundVisualization;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateSetShowStepSoundVisualizationVisualizationItem(Target, mShowStepSoundVisualization);
		}
	}
}
