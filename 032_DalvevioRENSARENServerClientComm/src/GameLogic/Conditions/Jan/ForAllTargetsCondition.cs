/*
 * Runs the nested entity condition on each target in the activity's target workspaces, building an
 * EntityCalculationParameters for each one, and stops at the first failure.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if all possible execution targets fulfill the given condition
    /// </summary>
    public class ForAllTargetsCondition : ASourceCondition {
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        [UsedImplicitly]
        public ForAllTargetsCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            foreach (var pair in context.TargetWorkspaces) {
                if (!Condition.IsFulfilledBy(new EntityCalculationParameters(pair.Key, context))) {
                    return false;
                }
            }

            // Reached only when no target failed; requiring AvailableTargets above zero makes a
            // workspace with no available targets fail instead of passing vacuously.
            return context.TargetWorkspaces.AvailableTargets > 0;
        }
    }
}
