/*
 * Line-of-sight blocking state; IsNotBlocking is zero, so it is the default value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public enum CellLoSBlockingType
    {
        IsNotBlocking = 0,
        IsBlocking = 1,
    }
}
