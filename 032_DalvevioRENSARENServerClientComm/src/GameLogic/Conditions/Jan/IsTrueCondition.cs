using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if some arbitrary value is true
    /// </summary>
    public class IsTrueCondition : ASourceCondition {
        /// <summary>
        /// Returns the configured value whatever the context, so it acts as a fixed switch in
        /// condition data.
        /// </summary>
        public bool Value { get; set; }

        [UsedImplicitly]
        public IsTrueCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            return Value;
        }
    }
}
