/*
 * Entity condition that passes when the target, rather than the source, has the status effect with
 * the configured StatusEffectId. The id defaults to 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class TargetHasStatusEffectCondition : AnEntityCondition
	{
		public int StatusEffectId { get; set; }

		public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
		{
			return entityCalculationParameters.Target.HasStatusEffect(StatusEffectId);
		}
	}
}
