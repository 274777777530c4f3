/*
 * Selects what fires a script item: a status value, an activity or a script condition.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public enum TriggerScriptItemTriggerCondition
    {
        StatusValue,
        Activity,
        ScriptCondition
    }
}
