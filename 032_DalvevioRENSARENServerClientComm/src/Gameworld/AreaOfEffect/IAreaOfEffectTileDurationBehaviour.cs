/*
 * Gives an integer duration for one cell from the center and the cell position.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public interface IAreaOfEffectTileDurationBehaviour
    {
        int GetDuration(IntVector2D center, IntVector2D position);
    }
}
