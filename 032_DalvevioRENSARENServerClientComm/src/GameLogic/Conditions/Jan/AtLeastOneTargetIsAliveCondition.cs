using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if an agent target is alive
    /// </summary>
    public class AtLeastOneTargetIsAliveCondition : ASourceCondition {
        [UsedImplicitly]
        public AtLeastOneTargetIsAliveCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            // An empty target set gives false.
            return context.TargetWorkspaces.Any(p => !p.Key.IsAgentDead());
        }
    }
}
