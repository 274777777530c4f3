/*
 * Acts on visualization only. It asks the factory for a storyboard that selects the last mercenary
 * for the target, and changes no logic state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ShowLastMercenarySelectionCalculationResult : ACalculationResult
	{
		public ShowLastMercenarySelectionCalculationResult(Entity target)
			: base(target)
		{
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateSelectLastMercenaryStoryboard(Target);
		}
	}
}
