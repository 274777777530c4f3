/*
 * Passes when the entity chosen for target selection appears, by ==, in the source's
 * VisibleAgentsNearWithoutSquadSight list. Whenever such a target exists, it also marks the source
 * workspace as using line of sight, even if the check then fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the target is detected near
    /// </summary>
    public class TargetIsDetectedNearBySourceSourceCondition : ASourceCondition {
        public TargetIsDetectedNearBySourceSourceCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            if (context.EntityForTargetSelection == null) {
                return false;
            }

            // This is set before the detection lookup, so the flag is raised for every non-null
            // target whatever the result; a null target leaves it untouched.
            context.SourceWorkspace.UsesLineOfSight = true;

            DetectionComponent detectionComponent;

            if (context.Source.TryGetComponent(out detectionComponent)) {
                foreach (Entity entity in detectionComponent.VisibleAgentsNearWithoutSquadSight) {
                    if (entity == context.EntityForTargetSelection) {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
