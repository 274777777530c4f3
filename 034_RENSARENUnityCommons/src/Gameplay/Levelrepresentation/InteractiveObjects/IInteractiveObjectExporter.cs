/*
 * Exports interactive objects from a grid view model as an array of InteractiveObjectDefinition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects {
    public interface IInteractiveObjectExporter {
        InteractiveObjectDefinition[] Export(GridViewModel gridViewModel);
    }
}
