/*
 * Lists the grid cells on the outline of a circle using the integer midpoint circle method.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class MidpointCircle
    {
        /// <summary>
        /// Walks one octant and mirrors each point into all eight. The HashSet removes points
        /// shared between octants, and the order is not defined. Radius 0 yields only the midpoint,
        /// and a negative radius yields nothing. Example, radius 2: (2,0) at step one, then err
        /// becomes 3 and x drops to 1, giving (1,1). The result is (±2,0), (0,±2) and (±1,±1),
        /// which is eight cells.
        /// </summary>
        public static IEnumerable<IntVector2D> GetPositions(IntVector2D midpoint, int radius)
        {
            var positions = new HashSet<IntVector2D>();

            int x = radius;
            int y = 0;
            int err = 0;

            int midX = midpoint.X;
            int midY = midpoint.Y;

            while (x >= y)
            {
                positions.Add(new IntVector2D(midX + x, midY + y));
                positions.Add(new IntVector2D(midX + y, midY + x));
                positions.Add(new IntVector2D(midX - y, midY + x));
                positions.Add(new IntVector2D(midX - x, midY + y));
                positions.Add(new IntVector2D(midX - x, midY - y));
                positions.Add(new IntVector2D(midX - y, midY - x));
                positions.Add(new IntVector2D(midX + y, midY - x));
                positions.Add(new IntVector2D(midX + x, midY - y));

                y += 1;
                err += 1 + 2 * y;
                // Once the error term shows the outline has moved inward by half a cell, x steps
                // down and err is adjusted for the new x.
                if (2 * (err - x) + 1 > 0)
                {
                    x -= 1;
                    err += 1 - 2 * x;
                }
            }
            return positions;
        }
    }
}
