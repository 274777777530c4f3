/*
 * Computes where a line of sight from a 3D source to a 3D target crosses one grid link, and
 * whether the sight line clears that link at that point. The constructors take the 2D base
 * positions and the 3D endpoints, derive the crossing point through CalcLinkVector and CalcVector,
 * and store it as LinkVector and Height. IsSatisfied then asks the link's line-of-sight height
 * data to classify that height. The static PositionToVector3D overloads turn a grid position plus
 * an entity height into the 3D world points that serve as such endpoints.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public struct LosWorldPosition
    {
        /// <summary>
        /// The link being crossed; IsSatisfied evaluates this link's LineOfSightHeightData.
        /// </summary>
        readonly IRuntimeGridLink mLink;

        /// <summary>
        /// Stores the sight line's height where it crosses the link edge, measured along the
        /// straight 3D segment from source to target.
        /// </summary>
        public LosWorldPosition(IRuntimeGridLink link,
            Vector2D sourcePosition2D, Vector2D targetPosition2D,
            Vector3D source, Vector3D target)
        {
            mLink = link;
            var sourceToTarget = target - source;
            var sourceBaseAtOriginToTargetBase = targetPosition2D - sourcePosition2D;

            LinkVector = CalcLinkVector(mLink, ref source, ref sourceToTarget, ref sourceBaseAtOriginToTargetBase, ref sourcePosition2D);
            // Height mirrors LinkVector.Y, falling back to 0 when the vector equals the invalid
            // sentinel.
            Height = LinkVector == Vector3D.InvalidVector ? 0 : LinkVector.Y;
        }

        /// <summary>
        /// Produces the same LinkVector and Height as the other constructor; isLastLink is not
        /// read.
        /// </summary>
        public LosWorldPosition(IRuntimeGridLink link,
            Vector2D sourcePosition2D, Vector2D targetPosition2D,
            Vector3D source, Vector3D target, [UsedImplicitly] bool isLastLink)
        {
            mLink = link;
            var sourceToTarget = target - source;
            var sourcebaseToTargetBase = targetPosition2D - sourcePosition2D;
            var previousPosition = sourcePosition2D;
            LinkVector = CalcLinkVector(mLink, ref source, ref sourceToTarget, ref sourcebaseToTargetBase, ref previousPosition);
            Height = LinkVector == Vector3D.InvalidVector ? 0 : LinkVector.Y;
        }

        public float Height { get; }

        public Vector3D LinkVector { get; }

        /// <summary>
        /// An invalid position short-circuits to the invalid vector before the grid is indexed, so
        /// grid[position] is never read for it.
        /// </summary>
        public static Vector3D PositionToVector3D(IntVector2D position, IRuntimeGrid grid, Entity entity = null)
        {
            if (position == IntVector2D.InvalidVector)
                return Vector3D.InvalidVector;

            return PositionToVector3D(EntityHeight.FromEntity(entity, position), position, grid);
        }

        public static Vector3D PositionToVector3D(EntityHeight entityHeight, IntVector2D position, IRuntimeGrid grid)
        {
            return PositionToVector3D(entityHeight, position, grid[position].Height, grid);
        }

        public static Vector3D PositionToVector3D(EntityHeight entityHeight, IntVector2D position, float positionCellHeight,
            IRuntimeGrid grid)
        {
            // Y is the cell's ground height plus the entity's height; grid X/Y map to world X/Z.
            var height = positionCellHeight + entityHeight;
            var worldPosition = grid.MapToWorldCoordinates(position);

            return new Vector3D(worldPosition.X, height, worldPosition.Y);
        }

        private static Vector3D CalcCellVector(IRuntimeGridCell cell, ref Vector3D sourcePosition, ref Vector3D sourceToTarget,
            ref Vector2D sourceBaseToTargetBase, ref Vector2D sourcePosition2D)
        {
            var cellPosition2D = cell.Position.ToVector2D();
            return CalcVector(ref cellPosition2D, ref sourcePosition, ref sourceToTarget, ref sourceBaseToTargetBase, ref sourcePosition2D);
        }

        /// <summary>
        /// Projects the horizontal offset onto the base direction, then divides by the cosine of
        /// the sight line's elevation to get the slanted distance. Example: 3 units horizontally on
        /// a line rising at 45 degrees gives 3 / 0.707 ≈ 4.24 units along the line, reaching 3
        /// units higher than the source.
        /// </summary>
        private static Vector3D CalcVector(ref Vector2D position2D, ref Vector3D sourcePosition, ref Vector3D sourceToTarget,
            ref Vector2D sourceBaseToTargetBase, ref Vector2D sourcePosition2D)
        {
            var projected = (position2D - sourcePosition2D).ProjectOnto(sourceBaseToTargetBase);
            var projectedAbs = projected.Abs();

            var angle = Vector3D.AngleRad(sourceToTarget, new Vector3D(sourceBaseToTargetBase.X, 0, sourceBaseToTargetBase.Y));
            var xzHypothenusePlane = (float)(projectedAbs / Math.Cos(angle));
            var xzHypothenuseVector = sourceToTarget.Normalize()*xzHypothenusePlane;
            var currentPosition = sourcePosition + xzHypothenuseVector;

            // The 0.5 offset on X and Z moves from the position's corner coordinate to the centre
            // of its cell, while Y comes from the traced sight line.
            return new Vector3D(position2D.X + 0.5f, currentPosition.Y, position2D.Y + 0.5f);
        }

		private static Vector3D CalcLinkVector(IRuntimeGridLink link, ref Vector3D sourcePosition, ref Vector3D sourceToTarget,
			ref Vector2D sourceBaseToTargetBase, ref Vector2D sourcePosition2D)
        {
            // Half the link direction moves from the cell to the shared edge. Example: from-cell
            // (3,4) with an east direction of (1,0) gives (3.5,4).
            var linkOffsetFromCellCenter = link.Direction.ToVector().ToVector2D()*.5f;
            var linkPosition2D = link.FromCell.Position.ToVector2D() + linkOffsetFromCellCenter;

            return CalcVector(ref linkPosition2D, ref sourcePosition, ref sourceToTarget, ref sourceBaseToTargetBase, ref sourcePosition2D);
        }

        /// <summary>
        /// True only when the height data reports IsNotBlocking at the crossing height;
        /// IsNotBlocking is also the value passed as the fallback to Evaluate.
        /// </summary>
        public bool IsSatisfied()
        {
		    var height = LinkVector.Y;
    		var blockingType = mLink.LineOfSightHeightData.Evaluate(height, CellLoSBlockingType.IsNotBlocking);
    		return blockingType == CellLoSBlockingType.IsNotBlocking;
        }
    }
}
