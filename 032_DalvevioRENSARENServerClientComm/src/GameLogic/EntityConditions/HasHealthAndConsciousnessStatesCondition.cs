/*
 * Entity condition that passes when the target entity has health and consciousness states; the
 * source entity is not checked.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
	public class HasHealthAndConsciousnessStatesCondition : AnEntityCondition
	{
		public HasHealthAndConsciousnessStatesCondition()
		{
		}

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			return context.Target.HasHealthAndConsciousnessStates();
		}
	}
}
