/*
 * For the entity handed to GenerateCalculationResult, sets a status value whose id and new value
 * both come from the trigger activity context. The context entry that holds the id can be
 * configured and defaults to the agent status value id entry. The value always comes from the
 * Value entry and is read as a float.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    /// <summary>
    /// Sets the value of a status value from the context
    /// </summary>
    public class SetStatusValueFromContextCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Lists whichever id entry is configured, so changing StatusValueContextEntry also changes
        /// what this returns. It is not serialized.
        /// </summary>
        [FullSerializer.fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { yield return StatusValueContextEntry; yield return TriggerActivity.ContextEntries.Value; } }
        
        /// <summary>
        /// The context entry that contains the status value id to set.
        /// </summary>
        [UsedImplicitly]
        public TriggerActivity.ContextEntryInt StatusValueContextEntry { get; set; } = TriggerActivity.ContextEntries.AgentStatusValueId;

        [UsedImplicitly]
        public SetStatusValueFromContextCalculation()
        {
        }
        
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            int statusValueId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(StatusValueContextEntry);
            float value = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity.ContextEntries.Value);
            return new SetEntityStatusValueCalculationResult(entity, statusValueId, value);
        }
    }
}
