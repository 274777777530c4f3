/*
 * Supplies the gameworld instance's environment entity as the one entity that the inherited
 * per-entity calculation works on.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ForEnvironmentEntityCalculation : AForEntityCalculation
	{
		protected override Entity GetEntity(ActivityParameters activityParameters)
		{
			return activityParameters.GameworldInstance.EnvironmentEntity;
		}
	}
}
