/*
 * Two operations on an animator layer: disable it or restore it.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public enum AnimatorLayerOperation
    {
        Disable,
        Restore,
    }
}
