/*
 * Decides for one cell whether an area effect spreads there, from the center, the cell position,
 * the range and a random source passed in.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public interface IAreaOfEffectSpreadBehaviour
    {
        bool SpreadToCell(IntVector2D center, IntVector2D position, float range, IRandomNumberGenerator randomNumberGenerator);
    }
}
