/*
 * One row of a ProbabilityLootTable: a drop probability, a gate condition, and the loot element to
 * resolve when both checks pass.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    public class ProbabilityLootEntry<T> {
        public float Probability { get; set; }
        public ICondition<ILootTableParameters> Condition { get; set; }

        public ILootElement<T> LootElement { get; set; }

        public ProbabilityLootEntry() {
            // Defaults to TrueCondition, so Condition is not null for entries built through this
            // constructor.
            Condition = new TrueCondition<ILootTableParameters>();
        }
    }
}
