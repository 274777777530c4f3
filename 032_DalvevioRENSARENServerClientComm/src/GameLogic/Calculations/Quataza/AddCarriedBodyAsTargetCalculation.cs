/*
 * Adds the entity the source is carrying, taken from its CarriedEntityComponent, as an extra
 * target of the activity. A source without that component leaves the targets unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class AddCarriedBodyAsTargetCalculation : ASourceCalculation
	{
		public AddCarriedBodyAsTargetCalculation()
		{
			
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			CarriedEntityComponent carriedEntityComponent;
			if (!activityContext.Source.TryGetComponent(out carriedEntityComponent))
			{
				return;
			}
				
			activityContext.AddTarget(carriedEntityComponent.Entity);
		}
	}
}
