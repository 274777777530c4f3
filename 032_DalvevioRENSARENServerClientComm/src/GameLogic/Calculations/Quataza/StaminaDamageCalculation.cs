/*
 * Produces a stamina damage result for each processed entity unless the workspace marks the hit at
 * the target position as a miss. The result receives the target position, the source, the
 * executing entity, the random number generator from the parameters and the minimum and maximum,
 * so the actual amount is worked out there. The calculation lists itself as its only
 * tooltip-relevant calculation, while its tooltip update method does nothing.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class StaminaDamageCalculation : ASharedEntityCalculation, ITooltipRelevantCalculation
    {
        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            // Yields this instance alone, so the tooltip collection finds exactly one entry here.
            get { yield return this; }
        }

        /// <summary>
        /// Minimum and maximum are passed on as they are; this class does not require the minimum
        /// to be at most the maximum.
        /// </summary>
        public int StaminaDamageMinimum { get; set; }
        public int StaminaDamageMaximum { get; set; }

        [UsedImplicitly]
        public StaminaDamageCalculation()
        {
        }

        public void UpdateTooltipInformations(TooltipCollectorParameters parameters)
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // missed
            if (calculationParameters.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss)
            {
                // On a miss no result is produced, so this entity gets no stamina damage.
                return null;
            }

            return new StaminaDamageCalculationResult(calculationParameters.TargetPosition, entity, calculationParameters.Source, calculationParameters.ExecutingEntity,
                                                      calculationParameters.RandomNumberGenerator, StaminaDamageMinimum, StaminaDamageMaximum);
        }

        /// <summary>
        /// Adds a floating text result on the parameters' target with the "Default" style, but adds
        /// nothing on a dry run.
        /// </summary>
        private static void AddFloatingText(EntityCalculationParameters parameters, string text)
        {
            if (parameters.Usage == ActivityUsage.DryRun)
            {
                // no client side code necessary on dry runs
                return;
            }

            parameters.ResultBuilder.AddEntityResult(parameters.Target, new FloatingTextCalculationResult(parameters.Target, text, "Default", false));
        }
    }
}
