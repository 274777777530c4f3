/*
 * Passes when any entry in the activity's target workspaces has a key entity that
 * IsAgentUnconscious reports as not unconscious; with no targets, Any yields false.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if a target entity is not unconcious
    /// </summary>
    public class AtLeastOneTargetIsConciousCondition : ASourceCondition {
        [UsedImplicitly]
        public AtLeastOneTargetIsConciousCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            // Only the key entity of each pair is tested, and the workspace values play no part.
            return context.TargetWorkspaces.Any(p => !p.Key.IsAgentUnconscious());
        }
    }
}
