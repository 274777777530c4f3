/*
 * Kinds of grid view, with implicit values from 0 to 6: the first five match the cover,
 * walkability, line-of-sight, cut-corner and concealment properties of IGameLogicParameters, and
 * two more cover missing link height and incoherent walkability colliders.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public enum GridViewType {
        InCover,
        NotWalkable,
        BlockingLineOfSight,
        CutCornerNotAllowed,
        Concealed,
        MissingLinkHeightInformation,
        IncoherentWalkabilityCollider,
    }
}
