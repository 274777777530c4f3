/*
 * Acts on visualization only. It produces an item that sets whether the target character may
 * crouch, using the flag fixed at construction, and overrides no logic-state step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetAllowToCrouchCalculationResult : ACalculationResult
	{
		private readonly bool mIsAllowedToCrouch;

		public SetAllowToCrouchCalculationResult(Entity entity, bool isAllowedToCrouch)
			: base(entity)
		{
			mIsAllowedToCrouch = isAllowedToCrouch;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateSetCharacterAllowToCrouchVisualizationItem(Target, mIsAllowedToCrouch);
		}
	}
}
