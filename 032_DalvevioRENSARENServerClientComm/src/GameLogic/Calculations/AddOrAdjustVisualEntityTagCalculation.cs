/*
 * For each entity given to it by the shared entity calculation base, builds a result that adds or
 * adjusts a visual tag on that entity. The two text references for the tag come from the trigger
 * activity context.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AddOrAdjustVisualEntityTagCalculation: ASharedEntityCalculation
    {
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get; } = new string[] {ContextEntries.TextReference, ContextEntries.SmallTextReference};

        [UsedImplicitly]
        public AddOrAdjustVisualEntityTagCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Both strings are read when the result is generated, so later changes to the context
            // do not reach the result.
            var reference = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.TextReference);
            var smallReference = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.SmallTextReference);

            return new AddOrAdjustVisualEntityTagResult(entity, reference, smallReference);
        }
    }
}
