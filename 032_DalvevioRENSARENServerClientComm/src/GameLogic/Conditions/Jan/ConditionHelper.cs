/*
 * Shared ammo check that reads a weapon's Ammo status value and reports a translated failure text
 * through a callback supplied by the caller.
 */
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public static class ConditionHelper
    {
        /// <summary>
        /// Returns true only when the weapon exists, has a StatusValueContainer and its Ammo value
        /// is above zero. A null weapon or a missing container returns false without calling the
        /// callback.
        /// </summary>
        public static bool HasAmmo(Entity weapon, Action<string> addFailedConditionCallback)
        {
            if (weapon == null)
                return false;

            if (weapon.TryGetComponent(out StatusValueContainer statusValueContainer))
            {
                var result = statusValueContainer.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.Ammo) > 0;
                if (!result)
                {
                    var failedConditionDetail = LocalizationManager.Translate("FailedConditions.SourceWeaponHasAmmoCondition");
                    // The callback may be null, and the ?. operator then skips it.
                    addFailedConditionCallback?.Invoke(failedConditionDetail);
                }

                return result;
            }
            return false;
        }
    }
}
