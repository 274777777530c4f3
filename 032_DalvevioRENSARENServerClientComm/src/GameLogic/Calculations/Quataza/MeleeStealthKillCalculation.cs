/*
 * Adds to the result builder, under the calculation's target, a MeleeStealthKillCalculationResult
 * for that target. The result carries the full entity calculation parameters and the configured
 * SkillId.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class MeleeStealthKillCalculation : AnEntityCalculation
	{
		/// <summary>
		/// Compared against GameLogicIDs.Skills.TigerClaw in the result's noisy branch to skip all
		/// of that branch's audio.
		/// </summary>
		public int SkillId { get; set; }

		[UsedImplicitly]
		public MeleeStealthKillCalculation()
		{
		}

		public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
		{
			entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, new MeleeStealthKillCalculationResult(entityCalculationParameters.Target, entityCalculationParameters, SkillId));
		}
	}
}
