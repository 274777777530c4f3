using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition that checks if the executing source is looting.
    /// </summary>
    public class IsLootingCondition : ASourceCondition {
        [UsedImplicitly]
        public IsLootingCondition() {
        }

        /// <see cref="ASourceCondition" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            // Reads a flag on the gameworld instance; source and targets play no part.
            return context.GameworldInstance.IsLooting;
        }
    }
}
