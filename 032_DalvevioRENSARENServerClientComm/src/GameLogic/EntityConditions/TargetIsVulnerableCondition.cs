/*
 * Passes when, for at least one damage type in the source workspace, the target has a
 * vulnerability component for that type and no invulnerability component for it.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsVulnerableCondition : AnEntityCondition
    {
        public TargetIsVulnerableCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            var vulnerabilityComponents = context.Target.GetComponents<VulnerabilityComponent>();
            var invulnerabilityComponents = context.Target.GetComponents<InvulnerabilityComponent>();
            foreach (var damageType in context.SourceWorkspace.DamageTypes)
            {
                var vulnerabilityComponent =
                    vulnerabilityComponents.FirstOrDefault(p => p.DamageType == damageType);
                var invulnerabilityComponent =
                    invulnerabilityComponents.FirstOrDefault(p => p.DamageType == damageType);
                // Invulnerability outweighs vulnerability: with fire and cold damage, a target
                // that is vulnerable and invulnerable to fire but only vulnerable to cold passes
                // on cold.
                if (vulnerabilityComponent != null && invulnerabilityComponent is null)
                {
                    return true;
                }
            }

            // With no damage types, or with no qualifying type, the condition fails.
            return false;
        }
    }
}
