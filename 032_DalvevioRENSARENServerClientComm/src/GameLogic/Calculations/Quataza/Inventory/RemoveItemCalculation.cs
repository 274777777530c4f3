using System.Collections.Generic;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <summary>
    ///  Remove item from slot calculation implementation.
    /// </summary>
    /// <remarks>Required source entry: <see cref="ContextEntries.InventorySource"/>.
    /// Required context entries: <see cref="ContextEntries.InventorySourceItem"/>.</remarks>
    /// <seealso cref="ASourceCalculation" />
    public class RemoveItemCalculation : ASourceCalculation
    {
        /// <summary>
        /// Required context entries
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            ContextEntries.InventorySource,
            ContextEntries.InventorySourceItem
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

            // Both ids must be present in the trigger context, as listed in
            // RequiredContextEntries.
            var sourceEntityId = context.GetNumberAsInt(ContextEntries.InventorySource);
            var sourceItemEntityId = context.GetNumberAsInt(ContextEntries.InventorySourceItem);
            var source = activityParameters.EntitySystem[sourceEntityId];
            var item = activityParameters.EntitySystem[sourceItemEntityId];

            var removeItemCalculationResult = new RemoveItemCalculationResult(source, item);
            // The removal is deferred to the source result. This method only resolves the
            // entities.
            activityParameters.ResultBuilder.AddSourceResult(removeItemCalculationResult);
        }
    }
}
