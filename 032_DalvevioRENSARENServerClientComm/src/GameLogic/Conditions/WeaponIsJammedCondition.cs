/*
 * Reports whether the executing entity counts as jammed by comparing its durability state with one
 * fixed state id. It implements the condition interfaces directly and offers a shared, lazily
 * created Instance.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    ///<summary>
    /// Returns true if the weapon with which the attacker is equipped is considered jammed
    ///</summary>
    public class WeaponIsJammedCondition : ICondition<ActivityParameters>, ISourceCondition, IBaseCondition
    {
        private static WeaponIsJammedCondition sInstance;
        public static WeaponIsJammedCondition Instance => sInstance ?? (sInstance = new WeaponIsJammedCondition());
        [UsedImplicitly]
        public WeaponIsJammedCondition() : base() {}

        public bool IsFulfilledBy(ActivityParameters context)
        {
            // A missing executing entity, or one without a DurabilityStateComponent, counts as not
            // jammed.
            if(context.ExecutingEntity != null && context.ExecutingEntity.TryGetComponent(out DurabilityStateComponent durabilityStateComponent))
            {
                bool isJammed = durabilityStateComponent.CurrentState.Id == 1441920;

                // Only the jammed case records a translated reason, with an empty second argument
                // and the IralkConditionsNotFulfilled precedence, before true is returned.
                if (isJammed)
                {
                    string reason = LocalizationManager.Translate("FailedConditions.WeaponIsJammedCondition");
                    context.AddFailedConditionDetail(reason, "", FailedConditionDetailErrorPrecedence.IralkConditionsNotFulfilled);
                }

                return isJammed;
            }

            return false;
        }
    }
}
