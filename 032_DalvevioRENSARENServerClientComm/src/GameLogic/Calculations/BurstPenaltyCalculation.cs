/*
 * Computes the chance-to-hit penalty for a burst and stores it, together with the bullet count, in
 * the source workspace for later steps to read.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class BurstPenaltyCalculation : ASourceCalculation
    {
        public ACalculationExpression<int, ICalculationParameters> BulletsFiredExpression { get; set; }

        [UsedImplicitly]
        public BurstPenaltyCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            int bulletsFired = BulletsFiredExpression.Evaluate(activityContext);
            // The per-bullet factor is the sum of the source's value and the executing entity's
            // value, each defaulting to 0 when absent.
            float burstPenaltyValue = activityContext.Source.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.BurstCTHPenaltyFactorPerAdditionalBullet, 0f)
                + activityContext.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.BurstCTHPenaltyFactorPerAdditionalBullet, 0f);

            activityContext.SourceWorkspace.BulletsFired = bulletsFired;
            // The penalty is the factor raised to the bullet count. For example, a factor of 0.9
            // with 3 bullets gives 0.729. One bullet or fewer gives 1, and a factor of 0 with
            // several bullets gives 0.
            activityContext.SourceWorkspace.BurstPenalty = bulletsFired > 1 ? (float) Math.Pow(burstPenaltyValue, bulletsFired) : 1f;
        }
    }
}
