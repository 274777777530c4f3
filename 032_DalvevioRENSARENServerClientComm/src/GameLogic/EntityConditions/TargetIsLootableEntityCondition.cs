/*
 * Decides lootability from the target's components. A slots component is required, and the entity
 * is treated as an agent only when it has both health and consciousness state components.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Lootable is defined for non-agents or
    /// dead or unconscious agents.
    /// </summary>
    public class TargetIsLootableEntityCondition : AnEntityCondition
    {
        public TargetIsLootableEntityCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return IsLootable(context.Target);
        }

        private bool IsLootable(Entity entity)
        {
            // An entity with slots but missing either state component passes without the death
            // check, and one with both passes only when dead or unconscious. Any entity without
            // slots fails.
            return
                // Entity has item
                entity.TryGetComponent(out SlotsComponent slotsComponent)
                && (
                    // Non agent, thus lootable
                    !entity.TryGetComponent(out HealthStateComponent healthStateComponent)
                    || !entity.TryGetComponent(out ConsciousnessStateComponent consciousComponent)
                    || (entity.IsAgentDead()
                    || entity.IsAgentUnconscious())
                );
        }
    }
}
