/*
 * Limits reachability to a cone of cells that opens from a fixed grid position toward a target
 * direction, and it treats every cell as walkable. The constructor builds three rays from the
 * position: one along the direction and one along each cone edge. IsPositionValid accepts an
 * on-grid position only when, for all three rays, DistanceFromPosition is no lower than minus half
 * a cell diagonal.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    public class ConeAreaReachabilityCalculationStrategy : AAreaReachabilityCalculationStrategy
    {
        /// <summary>
        /// Half the diagonal of a unit cell, about the square root of two over two. It is the
        /// tolerance that lets cells cut by a cone edge still count.
        /// </summary>
        private const float HALF_GRID_CELL_DIAGONAL = 0.7071f;

        private readonly IntVector2D mPosition;
        private readonly IntVector2D mTargetDirection;
        private List<Ray> mConeLines;

        public ConeAreaReachabilityCalculationStrategy(IntVector2D position, IntVector2D targetDirection, float angle)
        {
            mTargetDirection = targetDirection;
            mPosition = position;
            InitConeLines(angle);
        }

        private void InitConeLines(float angle)
        {
            // Converts the full cone width in degrees into half of it in radians. A 90 degree cone
            // gives pi/4 for each edge.
            var angleInRad = 3.1415927f * angle / 360;
            mConeLines = new List<Ray>();
            mConeLines.Add(mPosition.ToVector2D().CalculateRayInDirection(mTargetDirection.ToVector2D()));
            var rotMatRight = Matrix2D.RotationMatrix(angleInRad) * mTargetDirection.ToVector2D();
            // Swapping the components and negating one turns the rotated direction a quarter turn,
            // so this ray is perpendicular to it. The left edge below uses the opposite swap and
            // sign.
            var rightDir = new Vector2D(rotMatRight.Y, -rotMatRight.X);
            mConeLines.Add(mPosition.ToVector2D().CalculateRayInDirection(rightDir));

            var rotMatLeft = Matrix2D.RotationMatrix(-angleInRad) * mTargetDirection.ToVector2D();
            var leftDir = new Vector2D(-rotMatLeft.Y, rotMatLeft.X);
            mConeLines.Add(mPosition.ToVector2D().CalculateRayInDirection(leftDir));
        }

        public override ICellValidCondition GetCellValidCondition(Entity sourceEntity)
        {
            return new CellAlwaysValidCondition();
        }

        protected override bool IsPositionValid(IntVector2D position, IRuntimeGrid grid)
        {
            return grid.IsPositionOnGrid(position) &&
                   mConeLines.All(l => l.DistanceFromPosition(position.ToVector2D()) >= -HALF_GRID_CELL_DIAGONAL);
        }
    }
}
