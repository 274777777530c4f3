/*
 * Stores an item and, when logic state changes are applied, has the equipment system select it for
 * the target with the flag true, then lets processing continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SelectItemCalculationResult : ACalculationResult
    {
        private readonly Entity mItem;

        public SelectItemCalculationResult(Entity target, Entity item) : base(target)
        {
            mItem = item;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.EquipmentSystem.SelectItem(mItem, Target, true);
            return LogicStateResult.Continue;
        }
    }
}
