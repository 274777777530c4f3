/*
 * Emits a SetLootingCalculationResult carrying the configured Looting flag for each processed
 * entity. The result applies that flag to the game world instance, not to the entity, and records
 * a start or end time.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetLootingCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// True records a loot start and false a loot end when the result is applied.
        /// </summary>
        public bool Looting { get; set; }

        [UsedImplicitly]
        public SetLootingCalculation()
        {
        }

        #region Overrides of ACalculation<Entity,ICalculationParameters>

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new SetLootingCalculationResult(entity, Looting);
        }

        #endregion
    }
}
