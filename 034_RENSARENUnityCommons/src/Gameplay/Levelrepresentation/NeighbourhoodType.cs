/*
 * Grid neighbourhood kind: omni or orthogonal.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public enum NeighbourhoodType {
        OmniGrid,
        OrthoGrid
    }
}
