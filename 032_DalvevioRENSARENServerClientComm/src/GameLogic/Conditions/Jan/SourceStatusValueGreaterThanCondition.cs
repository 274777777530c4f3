/*
 * Compares one of the source's status values with Value using a strict greater-than and treats a
 * missing status value as 0, so with Value 0 a missing value fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class SourceStatusValueGreaterThanCondition : ISourceCondition {
        public int StatusValueID { get; set; }

        public int Value { get; set; }

        [UsedImplicitly]
        public SourceStatusValueGreaterThanCondition() {
        }

        public bool IsFulfilledBy(ActivityParameters context) {
            return context.Source.GetStatusValueOrDefault(StatusValueID, 0) > Value;
        }
    }
}
