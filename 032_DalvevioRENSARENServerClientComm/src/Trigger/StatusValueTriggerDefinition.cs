/*
 * Mutable description of a status value trigger. It holds the entity system, the status value id,
 * the new value and the condition that gates it. The condition starts as the shared TrueCondition
 * instance, so it is not null until a caller replaces it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    /**
     * A status Value trigger
     */
    public class StatusValueTriggerDefinition
    {
        public EntitySystem EntitySystem { get; set; }
        public int NewStatusValue { get; set; }
        public ulong StatusValueId { get; set; }
        public ICondition<RuntimeTriggerContext> Condition { get; set; }

        public StatusValueTriggerDefinition()
        {
            Condition = TrueCondition<RuntimeTriggerContext>.Instance;
        }        
    }
}
