/*
 * Whether a move may cut a cell corner; Allowed is zero, so it is the default value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum CellCutCornerType : int
    {
        Allowed = 0,
        NotAllowed = 1,
    }
}
