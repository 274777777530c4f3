/*
 * Obsolete result record for one damage evaluation: health and aether changes, resulting target
 * values and floating text.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills
{
    [Obsolete]
    public class DamageEvaluationResult
    {
        public DamageEvaluationResult()
        {
            // The default is a one-element sequence holding an empty string, not an empty
            // sequence.
            FloatingText = new[] { string.Empty };
        }

        public int DamageReceived { get; set; }
        public int HealingReceived { get; set; }
        public int AetherReceived { get; set; }
        public int AetherConsumed { get; set; }
        public IEnumerable<string> FloatingText { get; set; }
        public int TargetHealth { get; set; }
        public int TargetAether { get; set; }
        /// <summary>
        /// Only positive amounts count, so zero or negative values give false.
        /// </summary>
        public bool HasHealthChange => DamageReceived > 0 || HealingReceived > 0;
        public bool HasAetherChange => AetherConsumed > 0 || AetherReceived > 0;
    }
}
