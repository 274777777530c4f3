/*
 * Equips something into the target's hand when the result is applied, handing every change to the
 * equipment system of the meta systems context. A given item takes priority over the mode. Only
 * when no item is held does the mode choose between cycling to the next or the previous weapon.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class EquipItemCalculationResult : ACalculationResult
    {
        private readonly WeaponEquipMode mMode;
        private readonly Entity mItem;

        public EquipItemCalculationResult(Entity target, WeaponEquipMode mode, Entity item) : base(target)
        {
            mMode = mode;
            mItem = item;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // With an item present the mode is ignored, so callers that pass an item may set any
            // mode.
            if (mItem != null)
            {
                gameworldInstance.MetaSystemsContext.EquipmentSystem.EquipItemInHand(Target, mItem);
                return LogicStateResult.Continue;
            }

            switch (mMode)
            {
                case WeaponEquipMode.Next:
                    gameworldInstance.MetaSystemsContext.EquipmentSystem.EquipNextWeaponInHand(Target);
                    break;
                case WeaponEquipMode.Previous:
                    gameworldInstance.MetaSystemsContext.EquipmentSystem.EquipPreviousWeaponInHand(Target);
                    break;
                // Any other mode value only logs an error: nothing is equipped and the result
                // still returns Continue.
                default:
                    Logger.Default.Error($"{nameof(EquipItemCalculationResult)}.{nameof(ApplyLogicStateChanges)}(): Unkown {nameof(WeaponEquipMode)} '{mMode}'");
                    break;
            }

            return LogicStateResult.Continue;
        }
    }


}
