/*
 * Deals damage whose amount is read from a status value on the target itself, selected by
 * StatusValueId, and records it as a DamageCalculationResult for that target. A missing status
 * value yields 0 damage. The death bookkeeping is passed in as a deferred action, so
 * UpdateDeathVariablesForTarget runs when the result invokes it rather than here.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ApplyDamageFromStatusValueCalculation : ADamageCalculation
    {
        #region Public properties
        public bool IgnoreArmor { get; set; }

        #region Serialized
        public int StatusValueId { get; set; }
        #endregion

        #endregion

        #region Constructors
        [UsedImplicitly]
        public ApplyDamageFromStatusValueCalculation()
        {
        }
        #endregion

        #region Public methods
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            float damage =   parameters.Target.GetStatusValueOrDefault(StatusValueId, 0f);

            // Because this is a closure, the source's grid position and the stealth-kill flag are
            // read when the action is invoked, not when it is created.
            Action pvpAction = () => UpdateDeathVariablesForTarget(
                parameters.EntitySystem,
                parameters.Target,
                parameters.Source,
                parameters.Source.GetAgentGridPosition(),
                parameters.SourceWorkspace.IsStealthKill);
            
            // The damage is handed over as an already computed amount, with IgnoreArmor and the
            // workspace hit quality passed through.
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new DamageCalculationResult(
                parameters.OriginalTargetPosition,
                parameters.Target,
                parameters.Source,
                null,
                0,
                parameters.RandomNumberGenerator,
                false, 
                IgnoreArmor,
                parameters.SourceWorkspace.TargetPositionHitQuality,
                pvpAction,
                parameters.CanStealthKill,
                damage,
                false
            ));
        }
        #endregion
    }
}
