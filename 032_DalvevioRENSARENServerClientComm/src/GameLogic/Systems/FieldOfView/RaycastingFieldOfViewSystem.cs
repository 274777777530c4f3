/*
 * Computes which grid cells an entity can see by casting 3D rays through per-link planes and
 * comparing the crossing height with each link's line-of-sight height data. The constructor builds
 * one plane for every link of every cell, and HasLineOfSight lazily caches the Bresenham link path
 * for each ordered cell pair, then walks it until the first blocking crossing.
 * CalculateFieldOfView scans the square around an origin, keeps cells inside the range circle and
 * view cone, and tests each with CheckPositions. ComputeFov runs this for the main view and for
 * each side-step position, and On(MovingEvent) stores the result on the entity and publishes a
 * change event.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Profiling;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView
{
    public class RaycastingFieldOfViewSystem : AnEventPublisher, IFieldOfViewSystem, IFieldOfViewCalculator
    {
        /// <summary>
        /// Produces the link path between two cells; HasLineOfSight calls it only when the cache
        /// slot for that pair is still empty.
        /// </summary>
        private readonly IBresenham mBresenham;
        /// <summary>
        /// Cache of link paths indexed by BresenhamIndex, with one slot per ordered pair of cells;
        /// null means not yet resolved. A 10x10 grid has 100 cells and so 10,000 slots, all
        /// allocated up front.
        /// </summary>
        private readonly List<IRuntimeGridLink>[] mBresenhams;
        /// <summary>
        /// Fixed at construction as width times height; it sizes the cache and scales the start
        /// index in BresenhamIndex.
        /// </summary>
        private readonly int mCellCount;
        private readonly IntVector2D mGridDimensions;
        private readonly IRuntimeGrid mRuntimeGrid;

        private readonly ISideStepEvaluator mSideStepEvaluator;

        /// <summary>
        /// Filled only in the constructor; links missing here are skipped during ray tests.
        /// </summary>
        private readonly Dictionary<IRuntimeGridLink, Plane> mLinkPlanes = new Dictionary<IRuntimeGridLink, Plane>();

        /// <summary>
        /// Optional; every call goes through ?. so a null debugger simply disables the callbacks.
        /// </summary>
        private IFieldOfViewSystemDebuggerInterface mDebuggerInterface;

        public RaycastingFieldOfViewSystem(IRuntimeGrid runtimeGrid, IBresenham bresenham,
            ISideStepEvaluator sideStepEvaluator)
        {
            mRuntimeGrid = runtimeGrid;
            mBresenham = bresenham;
            mSideStepEvaluator = sideStepEvaluator;

            using (new ProfilingScope(nameof(RaycastingFieldOfViewSystem)))
            {
                mGridDimensions = runtimeGrid.Dimensions;
                mCellCount = mGridDimensions.X * mGridDimensions.Y;
                mBresenhams = new List<IRuntimeGridLink>[mCellCount * mCellCount];

                // Registers a plane for every link of every cell, so HasLineOfSight only looks
                // planes up and builds no geometry per ray.
                for (int x = 0; x < mGridDimensions.X; x++)
                    for (int y = 0; y < mGridDimensions.Y; y++)
                    {
                        var p = new IntVector2D(x, y);
                        foreach (IRuntimeGridLink link in mRuntimeGrid[p]
                            .Links.All)
                            CalculatePlaneForLink(link, p);
                    }
            }
        }

        /// <summary>
        /// Recomputes only for entities with both a field-of-view and a position component whose
        /// event position differs from the last computed one, so repeated events at the same cell
        /// do no work.
        /// </summary>
        public void On(MovingEvent eventData)
        {
            if (!eventData.Entity.TryGetComponent(out FieldOfViewComponent fieldOfViewComponent))
                return;
            if (!eventData.Entity.TryGetComponent(out IPositionComponent pc))
                return;
            if (fieldOfViewComponent.ComputedPosition == eventData.Position)
                return;

            // The component is updated before the event is published, so listeners see the new
            // position and tiles.
            FovResult result = this.ComputeFov(eventData.Entity);
            fieldOfViewComponent.ComputedPosition = eventData.Position;
            fieldOfViewComponent.VisibleTiles = result.TotalResult;
            Publish(new FieldOfViewChangedEvent(eventData.Entity, result));
        }

        /// <summary>
        /// The origin is added up front because CalculateFieldOfView skips the cell at distance
        /// zero. Each side step gets its own set computed with sideStepAngle; with its default of 0
        /// that view covers the full circle.
        /// </summary>
        public FovResult ComputeFov(Entity entity, IntVector2D origin, IntVector2D direction, int range,
            int angle = 0, int sideStepAngle = 0)
        {
            var result = new FovResult();
            result.NormalFov.Add(origin);

            IEnumerable<SideStepResult> sideSteps = mSideStepEvaluator.GetSideSteps(origin, entity.GetComponent<SideSteppingComponent>());
            mDebuggerInterface?.OnStartCalculateFieldOfView(origin, direction, range, angle, sideStepAngle, sideSteps);

            CalculateFieldOfView(origin, direction, range, angle, result.NormalFov);

            result.SideStepResults = sideSteps;

            foreach (SideStepResult sideStepResult in sideSteps)
            {
                var set = new HashSet<IntVector2D>();

                CalculateFieldOfView(sideStepResult.Position, sideStepResult.ViewDirection, range, sideStepAngle, set);
                result.SideStepFov.Add(set);
            }

            mDebuggerInterface?.OnEndCalculateFieldOfView();

            // Runs only after the normal set and every side-step set have been filled.
            result.Compute();
            return result;
        }

        public void UpdateAll()
        {
            Logger.Default.Error($"{nameof(RaycastingFieldOfViewSystem)}: UpdateAll is not implemented!");
        }

        public void SetDebugger(IFieldOfViewSystemDebuggerInterface debuggerInterface)
        {
            mDebuggerInterface = debuggerInterface;
        }

        /// <summary>
        /// True when the cell's link in the secondary direction and the same-direction link of its
        /// neighbour in the primary direction both carry any blocking height data. The neighbour
        /// position must lie inside the grid because it is indexed directly.
        /// </summary>
        private bool CanStraightBeBlocking(IRuntimeGridCell cell, DirectionType primary, DirectionType secondary)
        {
            IRuntimeGridCell secondaryNeighbour = mRuntimeGrid[cell.Position + primary.ToVector()];

            IRuntimeGridLink secondaryForPrimary = cell.Links.GetByDirection(secondary);
            IRuntimeGridLink link = secondaryNeighbour.Links.GetByDirection(secondary);

            if (secondaryForPrimary.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking)
                && link.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking))
                return true;

            return false;
        }

        /// <summary>
        /// True when the cell's links in both directions block, or otherwise when link1.Cell's link
        /// toward directionB and link2.Cell's link toward directionA both block.
        /// </summary>
        private bool CanCornerBeBlocking(
            IRuntimeGridCell cell,
            DirectionType directionA,
            DirectionType directionB
        )
        {
            IRuntimeGridLink link1 = cell.Links.GetByDirection(directionA);
            IRuntimeGridLink link2 = cell.Links.GetByDirection(directionB);

            if (link1.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking)
                && link2.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking))
                return true;

            IRuntimeGridCell c1 = link1.Cell;
            IRuntimeGridCell c2 = link2.Cell;

            link1 = c1.Links.GetByDirection(directionB);
            link2 = c2.Links.GetByDirection(directionA);

            if (link1.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking)
                && link2.LineOfSightHeightData.HasAny(CellLoSBlockingType.IsBlocking))
                return true;

            return false;
        }

        /// <summary>
        /// The plane passes through the cell's world position shifted by half the link's direction
        /// vector and uses that direction as its normal.
        /// </summary>
        private void CalculatePlaneForLink(IRuntimeGridLink link, IntVector2D position)
        {
            Vector2D worldPosition = mRuntimeGrid.MapToWorldCoordinates(position);
            Vector3D normal = link.Direction.ToVector().ToVector3D();

            float posX = worldPosition.X + normal.X / 2;
            float posZ = worldPosition.Y + normal.Z / 2;

            var p = new Plane(new Vector3D(posX, 0, posZ), normal);

            mLinkPlanes[link] = p;
        }

        /// <summary>
        /// Flattens each cell to y*width+x and combines the pair as start*cellCount+end. With width
        /// 4 and 12 cells, start (1,2) is 9, end (3,0) is 3, giving index 9*12+3 = 111. Order
        /// matters, so A-to-B and B-to-A use separate slots, and positions outside the grid give a
        /// wrong or out-of-range index.
        /// </summary>
        private int BresenhamIndex(IntVector2D start, IntVector2D end)
        {
            return (start.Y * mGridDimensions.X + start.X) * mCellCount + (end.Y * mGridDimensions.X + end.X);
        }

        public bool HasLineOfSight(
            IntVector2D sourcePosition,
            float sourceHeight,
            IntVector2D targetPosition,
            float targetHeight
        )
        {
            int bresIndex = BresenhamIndex(sourcePosition, targetPosition);
            List<IRuntimeGridLink> links = mBresenhams[bresIndex];
            // Resolves the path once per ordered pair and stores it, so later calls reuse the same
            // list.
            if (links == null)
            {
                links = mBresenham.Resolve(sourcePosition, targetPosition);
                mBresenhams[bresIndex] = links;
            }

            // An empty path counts as no line of sight.
            if (links.Count <= 0)
                return false;

            // Grid X/Y map to world X/Z, and the vertical is the cell height plus the given eye
            // height, so a cell at height 2 with sourceHeight 1.5 starts the ray at Y 3.5.
            IRuntimeGridCell sourceCell = mRuntimeGrid[sourcePosition];
            Vector2D sourcePosition2D = mRuntimeGrid.MapToWorldCoordinates(sourcePosition);
            var sourceCoordinate = new Vector3D(sourcePosition2D.X, sourceCell.Height + sourceHeight,
                sourcePosition2D.Y);

            IRuntimeGridCell targetCell = mRuntimeGrid[targetPosition];
            Vector2D targetPosition2D = mRuntimeGrid.MapToWorldCoordinates(targetPosition);
            var targetCoordinate = new Vector3D(targetPosition2D.X, targetCell.Height + targetHeight,
                targetPosition2D.Y);

            // Raycast.Create normalizes the direction, so intersection distances are in world
            // units along the ray.
            Vector3D startEndDiff = targetCoordinate - sourceCoordinate;
            Raycast ray = Raycast.Create(sourceCoordinate,
                startEndDiff);
            mDebuggerInterface?.OnHasLineOfSight(
                sourcePosition,
                targetPosition,
                sourceCoordinate,
                targetCoordinate,
                ray.Origin,
                ray.DirectionNormal,
                links
            );

            foreach (IRuntimeGridLink link in links)
            {
                // Links without a precomputed plane are ignored rather than treated as blocking.
                if (!mLinkPlanes.TryGetValue(link, out Plane plane))
                {
                    continue;
                }

                float d = plane.Intersect(ref ray);
                // Written as !(d >= 0) so the NaN returned for a ray parallel to the plane is
                // skipped as well; d < 0 would let NaN through. Negative distances lie behind the
                // source.
                if (!(d >= 0))
                    continue;

                ray.Point(d, out Vector3D intersectionPoint);

                // The link's height data at the height where the ray crosses its plane decides
                // blocking; the first blocking crossing ends the walk with false.
                bool blocked = link.LineOfSightHeightData.Evaluate(intersectionPoint.Y)
                               == CellLoSBlockingType.IsBlocking;

                mDebuggerInterface?.OnHasLineOfSightLink(link, d, intersectionPoint, blocked);
                if (blocked)
                    return false;
            }

            return true;
        }

        private void CalculateFieldOfView(
            IntVector2D origin,
            IntVector2D direction,
            int range,
            int angle,
            HashSet<IntVector2D> cellPositionSet
        )
        {
            // Cosine of the half cone angle: angle 90 gives cos 45 degrees, about 0.707, so a cell
            // is kept only if its unit direction's dot product with the normalized view direction
            // is at least that.
            float directionAngleCos = (float) Math.Cos(angle / 2f * Math.PI / 180f);

            Vector2D di = direction.Normalize();
            int maxDistanceSquared = range * range;

            var dimensions = mRuntimeGrid.Dimensions;
            // Clamps the scanned square to the grid so every visited cell has a valid position.
            int minX = Math.Max(0, origin.X - range);
            int maxX = Math.Min(dimensions.X - 1, origin.X + range);
            int minY = Math.Max(0, origin.Y - range);
            int maxY = Math.Min(dimensions.Y - 1, origin.Y + range);

            mDebuggerInterface?.OnCalculateSingleFieldOfView(origin, direction, range, angle, minX, maxX, minY, maxY);
            for (int x = minX; x <= maxX; x++)
                for (int y = minY; y <= maxY; y++)
                {
                    int relativeX = x - origin.X;
                    int relativeY = y - origin.Y;

                    int distanceSquared = relativeX * relativeX + relativeY * relativeY;
                    // Keeps cells inside the range circle and drops the origin itself. With range
                    // 3, relative (2,2) has 8 <= 9 and stays, while (3,1) has 10 > 9 and is
                    // dropped.
                    bool generalInvalid = distanceSquared > maxDistanceSquared || distanceSquared <= 0;

                    mDebuggerInterface?.OnCalculatePosition(x, y, relativeX, relativeY, generalInvalid);

                    if (generalInvalid)
                        continue;

                    // An angle of 0, a negative angle, or one of 360 or more skips the cone test,
                    // giving a full circle.
                    if (angle > 0 && angle < 360)
                    {
                        float d = (float) Math.Sqrt(distanceSquared);
                        var ti = new Vector2D(relativeX / d, relativeY / d);
                        float product = Vector2D.DotProduct(di, ti);

                        bool isInvalid = product < directionAngleCos;

                        mDebuggerInterface?.OnCalculatePositionDirectionToTarget(
                            di,
                            ti,
                            directionAngleCos,
                            product,
                            isInvalid
                        );

                        if (isInvalid)
                            continue;
                    }

                    var target = new IntVector2D(x, y);

                    // Cells that pass the range and cone tests still need a clear ray before they
                    // are added to the set.
                    if (CheckPositions(origin, target))
                        cellPositionSet.Add(target);
                }
        }

        private bool CheckPositions(
            IntVector2D origin,
            IntVector2D targetPosition
        )
        {
            // Rays run from eye height 1.5 at the origin to 1.5 and then 0.5 above the target
            // cell; the second ray is cast only when the first is blocked, and either one is
            // enough.
            return HasLineOfSight(origin, 1.5f, targetPosition, 1.5f)
                   || HasLineOfSight(origin, 1.5f, targetPosition, 0.5f);
        }

        /// <summary>
        /// Ray with an origin and a unit direction; Point returns origin plus direction times
        /// distance.
        /// </summary>
        private struct Raycast
        {
            public Vector3D Origin;
            public Vector3D DirectionNormal;

            public static Raycast Create(Vector3D origin, Vector3D normal)
            {
                return new Raycast {Origin = origin, DirectionNormal = normal.Normalize()};
            }

            public void Point(float distance, out Vector3D point)
            {
                point = new Vector3D(
                    Origin.X + DirectionNormal.X * distance,
                    Origin.Y + DirectionNormal.Y * distance,
                    Origin.Z + DirectionNormal.Z * distance
                );
            }
        }

        /// <summary>
        /// Stores the plane as unit normal n and offset -n·p, so every point x on it satisfies n·x
        /// + offset = 0.
        /// </summary>
        private class Plane
        {
            private const float EPSILON = 0.00001f;
            private readonly float mDistanceFromOrigin;
            private readonly Vector3D mNormal;

            public Plane(Vector3D point, Vector3D normal)
            {
                mNormal = normal.Normalize();
                mDistanceFromOrigin = -Vector3D.DotProduct(mNormal, point);
            }

            /// <summary>
            /// Returns the distance t solving n·(o + t·dir) + offset = 0, or NaN when the ray is
            /// within EPSILON of parallel. With normal (1,0,0) through (2,0,0) the offset is -2, so
            /// a ray from the origin along (1,0,0) gives vd 1, v0 2 and t 2.
            /// </summary>
            public float Intersect(ref Raycast ray)
            {
                float vd = Vector3D.DotProduct(ray.DirectionNormal, mNormal);
                if (Math.Abs(vd) <= EPSILON)
                    return float.NaN;

                float v0 = -Vector3D.DotProduct(ray.Origin, mNormal) - mDistanceFromOrigin;
                float t = v0 / vd;

                return t;
            }
        }
    }
}
