/*
 * Passes as soon as the nested entity condition holds for one target in the activity's target
 * workspaces, checking targets in enumeration order and stopping at the first match.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if any possible execution target fulfills the given condition
    /// </summary>
    public class ForAnyTargetCondition : ASourceCondition {
        /// <summary>
        /// Read for every target, so it has to be set before evaluation whenever targets exist.
        /// </summary>
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        [UsedImplicitly]
        public ForAnyTargetCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            foreach (var pair in context.TargetWorkspaces) {
                if (Condition.IsFulfilledBy(new EntityCalculationParameters(pair.Key, context))) {
                    return true;
                }
            }
            
            // No target matched, which includes an empty workspace.
            return false;
        }
    }
}
