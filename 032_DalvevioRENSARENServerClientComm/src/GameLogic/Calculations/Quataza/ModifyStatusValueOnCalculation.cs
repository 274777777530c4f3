/*
 * Adjusts a status value on a character found by its character id, with all three inputs read from
 * the trigger activity context. The matching entity gets a
 * ModifyStatusValueByAmountCalculationResult queued as a source result. If none matches, an error
 * is logged and nothing is queued.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ModifyStatusValueOnCalculation : ASourceCalculation
    {
        /// <summary>
        /// Shared by all instances and exposed as RequiredContextEntries, naming the keys that
        /// ApplyTo reads.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            // Id of the NPC character to modify stats on
            TriggerActivity.ContextEntries.CharacterId,
            // Id of the Status Value to modify
            TriggerActivity.ContextEntries.AgentStatusValueId,
            // Value to adjust Status Value by
            TriggerActivity.ContextEntries.Value
        };

        public override IEnumerable<string> RequiredContextEntries => sRequiredContextEntries;
        
        [UsedImplicitly]
        public ModifyStatusValueOnCalculation()
        {
        }
        
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var characterId = activityParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.CharacterId);
            var statusValueId = activityParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.AgentStatusValueId);
            var value = activityParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity.ContextEntries.Value);
            // The first entity whose GameplayPropertiesComponent has an equal CharacterId wins, so
            // any later duplicates are ignored.
            var entity = activityParameters.EntitySystem.GetEntitiesAndComponent<GameplayPropertiesComponent>().FirstOrDefault(kvp => kvp.Value.CharacterId == characterId);

            // FirstOrDefault over key-value pairs yields a default pair with a null Key when
            // nothing matches.
            if (entity.Key == null)
            {
                Logger.Default.Error($"{nameof(ModifyStatusValueOnCalculation)}, {nameof(ApplyTo)}: No entity with id '{characterId}' found!");
                return;
            }

            var result = new ModifyStatusValueByAmountCalculationResult(entity.Key, statusValueId, value);
            activityParameters.ResultBuilder.AddSourceResult(result);
        }
    }
}
