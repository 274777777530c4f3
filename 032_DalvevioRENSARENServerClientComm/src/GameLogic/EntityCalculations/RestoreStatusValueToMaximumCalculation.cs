/*
 * Configurable calculation that queues a result resetting one status value of the target, selected
 * by the StatusValue id, to its maximum.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RestoreStatusValueToMaximumCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public RestoreStatusValueToMaximumCalculation()
        {
        }

        /// <summary>
        /// A status value id, not an amount.
        /// </summary>
        public int StatusValue { get; set; }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            parameters.ResultBuilder.AddEntityResult(parameters.Target,
                new StatusValueResetToMaximumResult(parameters.Target, this.StatusValue));
        }
    }
}
