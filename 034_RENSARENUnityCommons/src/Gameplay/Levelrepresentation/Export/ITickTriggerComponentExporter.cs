/*
 * Exports tick triggers as an array of TickTriggerDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ITickTriggerComponentExporter {
        TickTriggerDefinition[] ExportTickTriggerDefinitions();
    }
}
