/*
 * Exports world objects from a grid view model as an array of WorldObjectDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IWorldObjectsExporter {
        WorldObjectDefinition[] Export(GridViewModel gridViewModel);
    }
}
