/*
 * Ways a character can be picked, with explicit values running from 0 for NotPickable to 3 for
 * Standing.
 */
namespace RENSAREN.UnityCommons.Animation {
    public enum CharacterPickableState {
        NotPickable = 0x0,
        Prone = 0x1,
        Kneeling = 0x2,
        Standing = 0x3
    }
}
