/*
 * Exports every area of interest as an array of AreaOfInterestDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IAreaOfInterestExporter {
        AreaOfInterestDefinition[] ExportAll();
    }
}
