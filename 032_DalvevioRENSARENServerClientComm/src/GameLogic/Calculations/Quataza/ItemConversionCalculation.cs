/*
 * Converts inventory items one unit at a time. The calculation captures the source item id,
 * destination item id and count. When applied, the result destroys one source item and creates one
 * destination item on each pass. Conversion stops at the first destroy that fails, and conversions
 * already done stay applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ItemConversionCalculation : ASharedEntityCalculation
    {
        public int Amount { get; set; }

        public int DestId { get; set; }

        public int SourceId { get; set; }

        [UsedImplicitly]
        public ItemConversionCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ItemConversionCalculationResult(entity, SourceId, DestId, Amount);
        }
    }

    public class ItemConversionCalculationResult : ACalculationResult
    {
        private readonly int mAmount;
        private readonly int mDestId;
        private readonly int mSourceId;

        public ItemConversionCalculationResult(Entity entity, int sourceId, int destId, int amount) : base(entity)
        {
            mSourceId = sourceId;
            mDestId = destId;
            mAmount = amount;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var inventory = Target.GetComponent<SlotsComponent>();
            // Without a SlotsComponent, the conversion is logged as an error and skipped, but
            // processing continues.
            if (inventory == null)
            {
                Logger.Default.Error("ItemConversionCalculationResult(Entity: '{0}') Entity doesn't have an inventory",
                    Target);
                return ControlFlowResult.Continue;
            }
            var inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            // Each pass looks up the source item again by id. Example: with Amount 3, if the third
            // destroy fails, the loop breaks after two destination items have been created. Amount
            // 0 or less does nothing.
            for (var i = 0; i < mAmount; i++)
            {
                var itemToRemove = inventorySystem.GetItemById(mSourceId, inventory);
                if (!inventorySystem.DestroyItemFromEntity(itemToRemove, Target, 0))
                    break;
                inventorySystem.CreateAndAddItem(mDestId, Target, 1);
            }
            return ControlFlowResult.Continue;
        }
    }
}
