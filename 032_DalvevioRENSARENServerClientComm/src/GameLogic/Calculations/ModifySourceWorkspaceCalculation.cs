/*
 * Adds its configured max CtH and damage modifiers to the source workspace. It also offers itself
 * as a tooltip-relevant calculation, so tooltips add the same two values. The range multiplier is
 * applied only to the workspace, not to the tooltip.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ModifySourceWorkspaceCalculation : ASourceCalculation, ITooltipRelevantCalculation
	{
		#region Logic Calculation

		[fsIgnore]
		public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
		{
			// Yields itself, so tooltip collection calls UpdateTooltipInformations on this same
			// object.
			get { yield return this; }
		}

		public float ModifierMaxCtH { get; set; }

		public float ModifierDamage { get; set; }

		public float RangeMultiplier { get; set; }

		public ModifySourceWorkspaceCalculation()
		{
			// ModifierDamage starts at 1 and is added, not multiplied. With a workspace value of 1
			// and the default, the result is 2.
			ModifierDamage = 1f;
		}

		public void UpdateTooltipInformations(TooltipCollectorParameters parameters)
		{
			// Range is not reported here, so tooltips reflect only the CtH and damage modifiers.
			parameters.ModifierMaxCtH += ModifierMaxCtH;
			parameters.ModifiedRelativeDamage += ModifierDamage;
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			activityContext.SourceWorkspace.ModifierMaxCtH += ModifierMaxCtH;
			activityContext.SourceWorkspace.ModifierDamage += ModifierDamage;
			// Unlike the other two values, the range multiplier replaces the workspace value, so
			// the last calculation applied with a non-zero multiplier wins.
			if (RangeMultiplier != 0f)
				activityContext.SourceWorkspace.RangeMultiplier = RangeMultiplier;
		}
		#endregion
	}

}
