/*
 * Resolves the grid links lying between two integer cell positions, and offers a setter for a
 * maximum sight range.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IBresenham
    {
        List<IRuntimeGridLink> Resolve(IntVector2D source, IntVector2D dest);

        void SetMaxSightRange(float maxSightRange);
    }
}
