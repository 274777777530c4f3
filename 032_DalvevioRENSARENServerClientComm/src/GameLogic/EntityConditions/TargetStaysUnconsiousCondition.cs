/*
 * Checks the activity's source entity. It fails when that entity's stamina state is Refreshed or
 * when any of its status effect components is an unexpired Unconscious effect, and passes in every
 * other case.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetStaysUnconsiousCondition : ASourceCondition
    {
        public TargetStaysUnconsiousCondition()
        {

        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var entity = context.Source;

            // A Refreshed stamina state ends unconsciousness before the status effects are checked. A
            // missing stamina component or a null state skips this step.
            if (entity.TryGetComponent(out StaminaStateComponent stamina) && stamina.CurrentState != null)
            {
                if (stamina.CurrentState.Id == GameLogicIDs.States.Refreshed) return false;
            }
            
            // All status effect components are collected because an entity can carry several, and
            // the TryGetComponent call below only confirms that at least one exists before they
            // are counted.
            var allComponents = entity.GetComponents<StatusEffectComponent>();
            
            if (
                entity.TryGetComponent(out StatusEffectComponent effectComponent)
                && allComponents.Count(EffectIsUnconsciousAndNotExpired) > 0
            ) {
                return false;
            }

            return true;
        }

        private bool EffectIsUnconsciousAndNotExpired(StatusEffectComponent effect)
        {
            // Both the Unconscious id and non-expiry are required, so an expired Unconscious
            // effect does not count.
            return
                effect.Id == GameLogicIDs.StatusEffects.Unconscious
                && !effect.IsStatusEffectExpired();
        }
    }
}
