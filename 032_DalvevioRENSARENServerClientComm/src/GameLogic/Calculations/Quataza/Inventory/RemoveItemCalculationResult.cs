/*
 * Removes one item from a source entity when applied and hands the work to the inventory system.
 * The source must carry a slots component. Without one, an error is logged and Break is returned,
 * so no removal happens. The two boolean arguments are passed through as they stand.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class RemoveItemCalculationResult : ACalculationResult
    {
        private Entity mItem;

        private Entity mSource;

        public RemoveItemCalculationResult(Entity source, Entity item) : base(source)
        {
            mSource = source;
            mItem = item;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // The component is only checked for presence; the removal call below does not use it.
            if (!mSource.TryGetComponent<SlotsComponent>(out var slotsComponent))
            {
                Logger.Default.Error($"{nameof(RemoveItemCalculationResult)}: Couldn't find slots component on {mSource}");
                return LogicStateResult.Break;
            }

            gameworldInstance.MetaSystemsContext.InventorySystem.RemoveItemFromEntity(mItem, mSource, false, true);
            return LogicStateResult.Continue;
        }
    }
}
