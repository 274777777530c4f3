/*
 * Shows an alert with the prepared text over the target, but only while the target is alive at the
 * moment the visualization item is created.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StartAlertWhileAliveCalculationResult : ACalculationResult
	{
		private readonly string mTextReference;

		public StartAlertWhileAliveCalculationResult(Entity target, string textReference)
			: base(target)
		{
			mTextReference = textReference;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// All checks must pass: not dead or unconscious, not just died, and health above zero,
			// where missing health counts as 0. Otherwise no item (null) is returned.
			if (!Target.IsAgentDeadOrUnconscious() && !Target.AgentJustDied() && Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Health, 0f) > 0f)
			{
				return visualizationItemFactory.CreateAlertVisualizationItem(Target, mTextReference);
			}

			return null;
		}
	}
}
