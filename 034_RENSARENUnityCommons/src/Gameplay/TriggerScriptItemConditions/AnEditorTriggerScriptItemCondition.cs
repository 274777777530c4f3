/*
 * Abstract ScriptableObject base for editor trigger conditions; concrete subclasses turn their
 * editor data into a script condition definition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions
{
    public abstract class AnEditorTriggerScriptItemCondition : ScriptableObject, IEditorTriggerScriptItemCondition
    {
        public abstract AScriptConditionDefinition CreateLogicDefinition();
    }
}
