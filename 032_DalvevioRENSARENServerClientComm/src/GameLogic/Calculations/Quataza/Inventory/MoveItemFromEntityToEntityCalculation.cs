/*
 * Reads the inventory source entity, target entity and source item ids from the trigger activity
 * context. It resolves them through the entity system and records one
 * MoveItemFromEntityToEntityCalculationResult as the source result. The move itself happens only
 * later, when that result is applied.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.ACalculation" />
    public class MoveItemFromEntityToEntityCalculation : ASourceCalculation
    {
        /// <summary>
        /// This array is shared by every instance and returned by RequiredContextEntries. It holds
        /// exactly the three context numbers that ApplyTo reads.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries =new string[]
        {
            TriggerActivity.ContextEntries.InventorySource,
            TriggerActivity.ContextEntries.InventoryTarget,
            TriggerActivity.ContextEntries.InventorySourceItem
        };

        /// <summary>
        /// Kept out of serialization because its value comes from the static array, not from
        /// per-instance state.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { return sRequiredContextEntries; } }

        [UsedImplicitly]
        public MoveItemFromEntityToEntityCalculation()
        {
            // Needed for serialization.
        }

        /// <summary>
        /// No TryGet check is made here, so all three ids are expected to resolve in the entity
        /// system.
        /// </summary>
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var triggerActivityContext = activityParameters.SourceWorkspace.TriggerActivityContext;
            var sourceEntityId = triggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySource);
            var targetEntityId = triggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTarget);
            var sourceItemId = triggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceItem);
            // The ids are read in the order source, target, item, but the constructor takes them
            // as source, item, target.
            activityParameters.ResultBuilder.AddSourceResult(new MoveItemFromEntityToEntityCalculationResult(
                activityParameters.EntitySystem[sourceEntityId],
                activityParameters.EntitySystem[sourceItemId],
                activityParameters.EntitySystem[targetEntityId]));
        }
    }
}
