/*
 * An editor-side script condition that builds its logic counterpart as an
 * AScriptConditionDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;

namespace RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions {
    public interface IEditorTriggerScriptItemCondition {
        AScriptConditionDefinition CreateLogicDefinition();
    }
}
