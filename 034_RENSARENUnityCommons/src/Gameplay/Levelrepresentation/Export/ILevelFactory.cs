/*
 * Builds a serialized Level from a grid view model.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ILevelFactory {
        Level CreateLevel(GridViewModel gridViewModel);
    }
}
