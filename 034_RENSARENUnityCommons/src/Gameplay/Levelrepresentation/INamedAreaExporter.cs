/*
 * Exports named areas as an array of NamedAreaDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public interface INamedAreaExporter {
        NamedAreaDefinition[] ExportAllAreas();
    }
}
