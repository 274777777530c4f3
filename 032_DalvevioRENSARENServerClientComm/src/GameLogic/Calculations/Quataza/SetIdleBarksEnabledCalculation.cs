/*
 * Creates a result for the given entity that carries the configured Enabled flag, so idle barks
 * are switched on or off for that entity.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetIdleBarksEnabledCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Marked as used implicitly because it is invoked without a direct reference in code.
        /// </summary>
        [UsedImplicitly]
        public SetIdleBarksEnabledCalculation()
        {
        }

        /// <summary>
        /// Defaults to true, so a configuration that leaves it out enables idle barks.
        /// </summary>
        public Boolean Enabled { get; set; } = true;

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new SetIdleBarksEnabledCalculationResult(entity, this.Enabled);
        }
    }
}
