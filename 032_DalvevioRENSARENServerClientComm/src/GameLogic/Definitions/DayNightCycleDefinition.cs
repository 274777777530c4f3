/*
 * Defines one span of a day-night cycle, From to To, together with groups of status effects, each
 * group applied according to its own entity condition.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class DayNightCycleDefinition
    {
        public class EntityStatusEffects
        {
            /// <summary>
            /// Evaluated with entity calculation parameters; its result decides whether the ids in
            /// StatusEffectIds belong to this group's effect.
            /// </summary>
            public ICondition<EntityCalculationParameters> Condition;

            public List<int> StatusEffectIds = new List<int>();
        }

        public float From { get; set; }
        public float To { get; set; }

        /// <summary>
        /// A public field rather than a property, initialised to an empty list so a span with no
        /// groups iterates to nothing.
        /// </summary>
        public List<EntityStatusEffects> StatusEffects = new List<EntityStatusEffects>();
    }
}
