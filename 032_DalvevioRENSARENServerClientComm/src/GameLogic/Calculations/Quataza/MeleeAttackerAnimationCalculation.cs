/*
 * Files a MeleeAttackerAnimationCalculationResult under the target entity, carrying the
 * calculation parameters and SkillId so the result can later drive the source's melee animation.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class MeleeAttackerAnimationCalculation : Gameworld.AnEntityCalculation
	{
		public int SkillId { get; set; }

		[UsedImplicitly]
		public MeleeAttackerAnimationCalculation()
		{
		}

		public override void ApplyTo( Gameworld.EntityCalculationParameters entityCalculationParameters )
		{
			entityCalculationParameters.ResultBuilder.AddEntityResult( entityCalculationParameters.Target, new MeleeAttackerAnimationCalculationResult( entityCalculationParameters.Target, entityCalculationParameters, SkillId ) );
		}
	}
}
