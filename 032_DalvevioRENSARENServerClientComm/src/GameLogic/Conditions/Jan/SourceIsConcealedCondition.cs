/*
 * Reports the stealth-mode flag from the source's ConcealmentComponent and fails when the source
 * has none.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the source entity is in stealth mode
    /// </summary>
    public class SourceIsConcealedCondition : ASourceCondition {
        public SourceIsConcealedCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            ConcealmentComponent concealmentComponent = context.Source.GetComponent<ConcealmentComponent>();
            // A source without a ConcealmentComponent counts as not concealed rather than causing
            // a null dereference.
            if (concealmentComponent == null) {
                return false;
            }

            return concealmentComponent.IsInStealthMode;
        }
    }
}
