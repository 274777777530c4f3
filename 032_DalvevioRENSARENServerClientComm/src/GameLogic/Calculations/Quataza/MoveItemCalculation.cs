/*
 * Reads an item id and an amount from the source workspace's trigger activity context. It then
 * records a MoveItemCalculationResult, filed under the target, that moves that many items from the
 * source entity to the target entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class MoveItemCalculation : AnEntityCalculation {

        [UsedImplicitly]
        public MoveItemCalculation() {
        }

        // --- IEntityCalculation implementation

        public override void ApplyTo(EntityCalculationParameters parameters) {
            // The amount is read as a number, while the item id below is read as a string and
            // converted with Convert.ToInt32, which throws FormatException for non-numeric text.
            int itemAmount = parameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.ItemAmount);
            var result = new MoveItemCalculationResult(System.Convert.ToInt32(parameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.ItemId)), itemAmount, parameters.Source, parameters.Target);
            // The result is filed under the target entity, which also receives the items.
            parameters.ResultBuilder.AddEntityResult(parameters.Target, result);
        }
    }
}
