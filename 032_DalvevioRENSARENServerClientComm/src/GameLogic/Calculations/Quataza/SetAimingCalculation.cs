/*
 * Wraps the configured IsAiming flag in a SetAimingCalculationResult for each processed entity.
 * The calculation parameters are not read, so every target of one instance receives the same flag.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetAimingCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Read when each result is generated, so a result holds the value the flag had at that
        /// moment.
        /// </summary>
        public bool IsAiming { get; set; }

        [UsedImplicitly]
        public SetAimingCalculation()
        {
        }

        #region Overrides of ACalculation<Entity,ICalculationParameters>

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new SetAimingCalculationResult(entity, IsAiming);
        }

        #endregion
    }
}
