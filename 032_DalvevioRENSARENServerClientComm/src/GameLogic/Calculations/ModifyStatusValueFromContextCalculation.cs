/*
 * Changes an entity's status value by an amount, with both the status value id and the amount read
 * from the trigger activity context. Which context entry supplies the id is configurable and
 * defaults to AgentStatusValueId. The amount always comes from the Value entry.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyStatusValueFromContextCalculation: ASharedEntityCalculation
    {
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // Follows StatusValueContextEntry, so changing that property also changes which
                // entry is required.
                yield return StatusValueContextEntry;
                yield return ContextEntries.Value;
            }
        }

        [UsedImplicitly]
        public ContextEntryInt StatusValueContextEntry { get; set; } = ContextEntries.AgentStatusValueId;

        [UsedImplicitly]
        public ModifyStatusValueFromContextCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            var statusValueId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(StatusValueContextEntry);
            // The id is read as an int and the amount as a float, both at the moment the result is
            // generated.
            var value = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(ContextEntries.Value);

            return new ModifyStatusValueByAmountCalculationResult(entity, statusValueId, value);
        }
    }
}
