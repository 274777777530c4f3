/*
 * Trigger holding activity groups and a status-value condition, plus a settable choice of what
 * triggers it: a status value, an activity or a script condition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ITriggerScriptItemDefinition : ITriggerDefinition
    {
        StatusValueTriggerCondition Condition { get; }

        TriggerActivityGroupDefinition[] Items { get; }

        TriggerScriptItemTriggerCondition TriggeredBy { get; set; }
    }
}
