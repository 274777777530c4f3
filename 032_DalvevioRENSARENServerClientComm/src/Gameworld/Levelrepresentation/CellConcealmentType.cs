/*
 * Whether a grid cell gives concealment; Concealment is zero and None is one.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum CellConcealmentType
    {
        Concealment = 0,
        None = 1,
    }
}
