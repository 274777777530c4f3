/*
 * Computes a float delay for one cell from the center and the position; unlike the spread rule, it
 * takes no random source.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public interface IAreaOfEffectVisualSpreadBehaviour
    {
        float CalculateSpreadDelay(IntVector2D center, IntVector2D position);
    }
}
