/*
 * Stores a target entity and a loot table id. When logic changes are applied, it asks the meta
 * systems' inventory system to roll that table and create the resulting items for the target, then
 * returns Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GiveLootFromContextCalculationResult : ACalculationResult
    {
        private readonly int mLootTableId;

        public GiveLootFromContextCalculationResult(Entity entity, int lootTableId) : base(entity)
        {
            this.mLootTableId = lootTableId;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.InventorySystem.RollLootAndCreateItems(Target, mLootTableId);
            return LogicStateResult.Continue;
        }
    }
}
