/*
 * Reads a loot table id from the trigger activity context and pairs it with each target entity in
 * a result that rolls loot for that entity.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GiveLootFromContextCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Declares the LootTableId context entry as required for this calculation. fsIgnore keeps
        /// this property out of FullSerializer serialization.
        /// </summary>
        [fsIgnore] public override IEnumerable<string> RequiredContextEntries { get; } = new string[] { ContextEntries.LootTableId };

        [UsedImplicitly]
        public GiveLootFromContextCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // The id is read and converted to int here, when the result is generated. Later
            // changes to the context do not affect results that were already created.
            int lootTableId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.LootTableId);
            
            return new GiveLootFromContextCalculationResult(entity, lootTableId);
        }
    }
}
