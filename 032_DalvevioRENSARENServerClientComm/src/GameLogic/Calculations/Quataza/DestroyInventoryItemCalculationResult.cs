/*
 * Removes an item from an entity's inventory through the inventory system when the result is
 * applied, and always lets later results continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DestroyInventoryItemCalculationResult : ACalculationResult
    {
        private readonly Entity mItem;

        /// <summary>
        /// Passed unchanged to DestroyItemFromEntity; defaults to 0.
        /// </summary>
        private readonly int mAmount;

        public DestroyInventoryItemCalculationResult(Entity target, Entity item, int amount = 0)
            : base(target)
        {
            mItem = item;
            mAmount = amount;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.InventorySystem.DestroyItemFromEntity(mItem, Target, mAmount);

            return ControlFlowResult.Continue;
        }
    }
}
