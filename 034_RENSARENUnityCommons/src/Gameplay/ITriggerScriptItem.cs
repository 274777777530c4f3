/*
 * A trigger script item as authored in the editor. It holds what triggers it, a status-value
 * condition, an editor script condition, an id, its activity groups, and flags for firing once and
 * for starting suspended.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions;

namespace RENSAREN.UnityCommons.Gameplay {
    public interface ITriggerScriptItem {
        TriggerScriptItemTriggerCondition TriggeredBy { get; }

        StatusValueTriggerCondition Condition { get; }

        /// <summary>
        /// Converted into a logic definition through CreateLogicDefinition.
        /// </summary>
        IEditorTriggerScriptItemCondition ScriptCondition { get; }
        string Id { get; }

        IEnumerable<TriggerActivityGroup> Items { get; }

        bool IsOneShot { get; }

        bool SuspendedOnStart { get; }
    }
}
