/*
 * Exports scene objects from a grid view model to any number of export paths.
 */
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay {
    public interface ISceneObjectExporter {
        void Export(GridViewModel gridViewModel, params string[] exportPaths);
    }
}
