/*
 * Exports every movement trigger as an array of MovementTriggerDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IMovementTriggerExporter {
        MovementTriggerDefinition[] ExportAll();
    }
}
