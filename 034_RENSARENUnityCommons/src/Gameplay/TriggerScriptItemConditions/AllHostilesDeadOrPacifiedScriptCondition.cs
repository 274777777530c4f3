/*
 * Editor condition asset without settings that creates a new
 * AllHostilesDeadOrPacifiedConditionDefinition each time CreateLogicDefinition is called.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;

namespace RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions
{
    public class AllHostilesDeadOrPacifiedScriptCondition : AnEditorTriggerScriptItemCondition
    {
        public override AScriptConditionDefinition CreateLogicDefinition()
        {
            return new AllHostilesDeadOrPacifiedConditionDefinition();
        }
    }
}
