/*
 * Reads an inventory owner id, an item id and a slot id from the trigger activity context, turns
 * them into an AddItemToSlotCalculationResult and hands it to the result builder as a source
 * result.
 */
using System.Collections.Generic;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <summary>
    ///  Add item to slot calculation implementation.
    /// </summary>
    /// <seealso cref="ASourceCalculation" />
    public class AddItemToSlotCalculation : ASourceCalculation
    {
        /// <summary>
        /// Required context entries
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            ContextEntries.InventorySource,
            ContextEntries.InventorySourceItem,
            ContextEntries.InventorySourceSlotId
        };
        
        /// <summary>
        /// Gets requirement context keys. 
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { return sRequiredContextEntries; } }

        /// <summary>
        /// Applies the calculation.
        /// </summary>
        /// <param name="activityParameters">The activity parameters.</param>
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var context = activityParameters.SourceWorkspace.TriggerActivityContext;

            // These three keys are the same ones listed in sRequiredContextEntries, each read as
            // an int.
            var sourceEntityId = context.GetNumberAsInt(ContextEntries.InventorySource);
            var sourceItemEntityId = context.GetNumberAsInt(ContextEntries.InventorySourceItem);
            var slotId = context.GetNumberAsInt(ContextEntries.InventorySourceSlotId);

            // Ids become entities through the entity system indexer.
            var source = activityParameters.EntitySystem[sourceEntityId];
            var item = activityParameters.EntitySystem[sourceItemEntityId];

            // The slot id stays a number here; the result looks it up on the source's
            // SlotsComponent and breaks with a logged error if the component or slot is missing.
            var addItemToSlotResult = new AddItemToSlotCalculationResult(source, item, slotId);
            // No state changes yet; the item is added only when the result's logic state changes
            // are applied.
            activityParameters.ResultBuilder.AddSourceResult(addItemToSlotResult);
        }
    }
}
