using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <summary>
    /// Add item to calc result
    /// </summary>
    /// <seealso cref="ACalculationResult" />
    public class AddItemToSlotCalculationResult : ACalculationResult
    {
        /// <summary>
        /// entity source
        /// </summary>
        private Entity mSource;

        /// <summary>
        /// inventory item
        /// </summary>
        private Entity mItem;

        /// <summary>
        /// id of slot
        /// </summary>
        private int mSlotId;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddItemToSlotCalculationResult"/> class.
        /// </summary>
        /// <param name="source">entity source</param>
        /// <param name="item">item to add</param>
        /// <param name="slotId">in which slot should item be added to</param>
        public AddItemToSlotCalculationResult(Entity source, Entity item, int slotId) : base(source)
        {
            mSource = source;
            mItem = item;
            mSlotId = slotId;
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            SlotsComponent slotsComponent;
            // A missing slots component is logged and breaks the flow, so nothing is added.
            if (!mSource.TryGetComponent(out slotsComponent))
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error(string.Format("{0}: Couldn't find slots component on {1}", nameof(AddItemToSlotCalculationResult), mSource));
                return LogicStateResult.Break;
            }

            Slot slot;
            // An unknown slot id also breaks the flow rather than falling back to another slot.
            if (!slotsComponent.Slots.TryGetValue(mSlotId, out slot))
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error(string.Format("{0}: Couldn't find slot with id {1}", nameof(AddItemToSlotCalculationResult), mSlotId));
                return LogicStateResult.Break;
            }

            // The outcome of TryAdd is ignored. A rejected add still continues the flow. Both
            // flags are passed as false.
            gameworldInstance.MetaSystemsContext.InventorySystem.TryAdd(mItem, mSource, slot, false, false);

            return LogicStateResult.Continue;
        }
    }
}
