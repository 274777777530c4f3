/*
 * Exports trigger scripts as an array of TriggerScriptDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ITriggerScriptComponentExporter {
        TriggerScriptDefinition[] ExportTriggerScriptDefinitions();
    }
}
