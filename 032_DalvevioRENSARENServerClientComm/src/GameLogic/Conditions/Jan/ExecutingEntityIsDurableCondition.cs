/*
 * Fails an activity when the executing entity has a durability state component whose current state
 * ID is DurabilityBroken, and in that case adds a translated failure detail to the context. An
 * executing entity without that component passes. A missing executing entity fails.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition that checks if the executing entity is durable
    /// </summary>
    public class ExecutingEntityIsDurableCondition : ASourceCondition, IBaseCondition {
        public ExecutingEntityIsDurableCondition() {
        }

        public override bool IsFulfilledBy(ActivityParameters context) {
            // With no executing entity there is nothing to inspect, so the condition fails without
            // adding a failure detail.
            if (context.ExecutingEntity == null) {
                return false;
            }

            DurabilityStateComponent durabilityStateComponent;
            if (context.ExecutingEntity.TryGetComponent(out durabilityStateComponent)) {
                bool isJammed = (durabilityStateComponent.CurrentState.Id == GameLogicIDs.States.DurabilityBroken);
                if (isJammed) {
                    string details = LocalizationManager.Translate("FailedConditions.WeaponIsJammedCondition");
                    context.AddFailedConditionDetail(details);
                }
                
                return !isJammed;
            }

            // An entity lacking a DurabilityStateComponent counts as durable.
            return true;
        }
    }
}
