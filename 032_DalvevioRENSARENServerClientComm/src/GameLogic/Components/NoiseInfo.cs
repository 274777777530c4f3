/*
 * Pairs a grid position with a noise range as a plain value type.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public struct NoiseInfo
    {
        public IntVector2D Position;
        public int NoiseRange;
    }
}
