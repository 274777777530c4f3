/*
 * Queues one damage result for the calculation's target. The result carries the configured Damage
 * amount and IgnoreArmor flag, plus a callback that refreshes the death bookkeeping for the
 * target. It is added to the shared result builder under the target, so the damage takes effect
 * when the builder's results are applied, not inside ApplyTo.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ApplyDamageCalculation : ADamageCalculation
    {
        public bool IgnoreArmor { get; set; }
        public float Damage { get; set; }

        [UsedImplicitly]
        public ApplyDamageCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            // Callback for updating the death variables in case the target dies from the stored/forced damage:
            Action updateDeathVariables = () =>
            {
                UpdateDeathVariablesForTarget(parameters.EntitySystem, parameters.Target, parameters.Source,
                    parameters.Source.GetAgentGridPosition(), parameters.SourceWorkspace.IsStealthKill);
            };
            parameters.ResultBuilder.AddEntityResult(parameters.Target,
                new DamageCalculationResult(
                    parameters.OriginalTargetPosition,
                    parameters.Target,
                    parameters.Source,
                    null,
                    0,
                    parameters.RandomNumberGenerator,
                    false,
                    IgnoreArmor,
                    parameters.SourceWorkspace.TargetPositionHitQuality,
                    updateDeathVariables,
                    parameters.CanStealthKill,
                    Damage,
                    true));
        }
    }
}
