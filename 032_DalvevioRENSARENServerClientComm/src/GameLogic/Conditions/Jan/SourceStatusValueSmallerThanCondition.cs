/*
 * Compares one of the source's status values with Value using a strict less-than and treats a
 * missing value as 0, so with Value 1 an absent status value passes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class SourceStatusValueSmallerThanCondition : ISourceCondition {
        public int StatusValueID { get; set; }

        public int Value { get; set; }

        [UsedImplicitly]
        public SourceStatusValueSmallerThanCondition() {
        }

        public bool IsFulfilledBy(ActivityParameters context) {
            return context.Source.GetStatusValueOrDefault(StatusValueID, 0) < Value;
        }
    }
}
