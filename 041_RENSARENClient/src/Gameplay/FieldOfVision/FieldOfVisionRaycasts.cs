/*
 * Works out which grid cells an entity can see by casting physics rays between cell positions in
 * world space and checking whether any collider they hit blocks line of sight. ComputeFov scans
 * the cells within range, keeps those inside a circle and an optional view cone, and tries every
 * pair of origin and target offsets. A cell counts as visible as soon as one ray hits no blocking
 * collider; failing that, rays from side-step positions are tried. DoRaycast fills a shared hit
 * buffer that EvaluateHits then reads, so the two must run back to back. RaycastHitsFor and
 * RaycastHitsWithSideSteppingFor return one ray with copies of its hits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;

namespace RENSAREN.Client.Gameplay.FieldOfVision
{
    public class FieldOfVisionRaycasts : IFieldOfViewCalculator
    {
        /// <summary>
        /// Raycasts only report colliders on the "Grid Collider" layer; colliders on other layers
        /// never stop sight.
        /// </summary>
        private static readonly int sGridColliderLayermask = 1 << LayerMask.NameToLayer("Grid Collider");

        private const float CHARACTER_HEIGHT = 1.5f;
        private const float GROUND_HEIGHT = 0.5f;
        private const float NORMAL_OFFSET_ORIGIN = 0.15f;
        private const float NORMAL_OFFSET_TARGET = 0.35f;

        /// <summary>
        /// All three offsets lift the ray CHARACTER_HEIGHT above the cell. The first is centred,
        /// and the other two shift it sideways by 0.15 at the origin and 0.35 at the target, on
        /// opposite sides. ComputeFov therefore tries up to 3 × 3 = 9 rays per cell.
        /// </summary>
        public static readonly RaycastOffsets[] Offsets = new[]
        {
            new RaycastOffsets(CHARACTER_HEIGHT, 0, 0, 0, 0),
            new RaycastOffsets(CHARACTER_HEIGHT, 0, 0, NORMAL_OFFSET_ORIGIN, NORMAL_OFFSET_TARGET),
            new RaycastOffsets(CHARACTER_HEIGHT, 0, 0, -NORMAL_OFFSET_ORIGIN, -NORMAL_OFFSET_TARGET),
        };

        public class RaycastOffsets
        {
            public readonly float Height;
            public readonly float NormalOffsetOrigin;
            public readonly float NormalOffsetTarget;
            /// <summary>
            /// Added to world x by the + operator below, while OffsetY is added to world z.
            /// </summary>
            public readonly float OffsetX;

            public readonly float OffsetY;

            public RaycastOffsets(float height, float offsetX, float offsetY, float normalOffsetOrigin, float normalOffsetTarget)
            {
                Height = height;
                OffsetX = offsetX;
                OffsetY = offsetY;
                NormalOffsetOrigin = normalOffsetOrigin;
                NormalOffsetTarget = normalOffsetTarget;
            }

            public override string ToString()
            {
                return string.Format("offset: {0}/{1}, height: {2}", OffsetX, OffsetY, Height);
            }

            /// <summary>
            /// The grid plane is world x/z and Height goes on y; for example (2, 0.5, 3) plus
            /// Offsets[0] gives (2, 2.0, 3).
            /// </summary>
            public static Vector3 operator +(Vector3 position, RaycastOffsets offset)
            {
                return new Vector3(position.x + offset.OffsetX, position.y + offset.Height, position.z + offset.OffsetY);
            }
        }

        /// <summary>
        /// Hits is a new array copied from the shared buffer, so it stays valid after later
        /// raycasts. RayDistance is the full vector from RayOrigin to the shifted target, not a
        /// length.
        /// </summary>
        public class RaycastResult
        {
            public readonly bool HasWall;
            public readonly RaycastHit[] Hits;
            public readonly IntVector2D Origin;
            public readonly RaycastOffsets OriginOffset;
            public readonly Vector3 RayDistance;
            public readonly Vector3 RayOrigin;
            public readonly IntVector2D Target;
            public readonly RaycastOffsets TargetOffset;

            public RaycastResult(IntVector2D origin, IntVector2D target, RaycastOffsets originOffset, RaycastOffsets targetOffset, Vector3 rayOrigin, Vector3 rayDistance, RaycastHit[] hits, bool hasWall)
            {
                Origin = origin;
                Target = target;
                OriginOffset = originOffset;
                TargetOffset = targetOffset;
                RayOrigin = rayOrigin;
                RayDistance = rayDistance;
                Hits = hits;
                HasWall = hasWall;
            }
        }

        /// <summary>
        /// Filled only by EvaluateHits and never cleared, so each collider's blocking type is
        /// looked up once per instance and then reused.
        /// </summary>
        private readonly Dictionary<Collider, CellLoSBlockingType> mBlockingTypeCache = new Dictionary<Collider, CellLoSBlockingType>();
        private readonly IRuntimeGrid mGrid;
        /// <summary>
        /// Shared by every raycast: RaycastNonAlloc stores at most 100 hits, and the contents are
        /// overwritten by the next DoRaycast.
        /// </summary>
        private readonly RaycastHit[] mHitsHolder = new RaycastHit[100];

        public FieldOfVisionRaycasts(IRuntimeGrid grid)
        {
            mGrid = grid;
        }

        /// <summary>
        /// The range is exclusive. The cone applies only for 0 &lt; angle &lt; 360, and angle is
        /// measured from direction to either side: 90 keeps the whole half-plane in front.
        /// sideStepAngle is the full width checked by IsInSideStepAngle.
        /// </summary>
        public FovResult ComputeFov(Entity entity, IntVector2D origin, IntVector2D direction, int range, int angle = 0, int sideStepAngle = 0)
        {
            var fov = new FovResult();
            // With range 5, rangeSqr is 25, so the cell at offset (3,4) (distanceSqr 25) is
            // dropped and (3,3) (18) is kept.
            int rangeSqr = range * range;
            Vector3 worldOrigin = ToWorldPosition(origin);

            var sideStepEvaluator = new SideStepEvaluator(mGrid);
            Vector2D directionVector = direction.Normalize();
            // Degrees to radians; angle 60 gives a cosine of 0.5, so cells more than 60° off
            // direction fail the dot-product test.
            float angleCosinus = Mathf.Cos(angle * (float) Math.PI / 180);

            // Clamps the scan box to the grid so that ToWorldPosition is only called on valid
            // cells.
            int minX = Mathf.Max(origin.X - range, 0);
            int maxX = Mathf.Min(origin.X + range, mGrid.Dimensions.X - 1);
            int minY = Mathf.Max(origin.Y - range, 0);
            int maxY = Mathf.Min(origin.Y + range, mGrid.Dimensions.Y - 1);

            for (int newX = minX; newX <= maxX; ++newX)
            {
                for (int newY = minY; newY <= maxY; ++newY)
                {
                    int dx = newX - origin.X;
                    int dy = newY - origin.Y;

                    int distanceSqr = dx * dx + dy * dy;

                    if (distanceSqr < rangeSqr)
                    {
                        // Angle Check
                        if (angle > 0 && angle < 360)
                        {
                            // Only cells that are in the angle of sight are considered.
                            float length = Mathf.Sqrt(distanceSqr);
                            // For the origin cell the length is 0, so both components are NaN. The
                            // comparison below is then false and the origin cell is never dropped
                            // by the cone.
                            var vectorToNeighbor = new Vector2D(dx / length, dy / length);

                            float dotProduct = Vector2D.DotProduct(vectorToNeighbor, directionVector);
                            if (dotProduct < angleCosinus)
                                continue;
                        }

                        // Evaluate LoS
                        var neighborPosition = new IntVector2D(newX, newY);
                        Vector3 worldNeighborPosition = ToWorldPosition(neighborPosition);

                        // The first pass stops at the first of the nine offset pairs whose ray
                        // hits nothing blocking.
                        bool result = false;
                        for (int i = 0; i < Offsets.Length; ++i)
                        {
                            for (int k = 0; k < Offsets.Length; ++k)
                            {
                                RaycastOffsets originOffset = Offsets[i];
                                RaycastOffsets targetOffset = Offsets[k];

                                if (!HasWalls(worldOrigin, worldNeighborPosition, originOffset, targetOffset))
                                {
                                    result = true;
                                    break;
                                }
                            }

                            if (result)
                                break;
                        }

                        if (result)
                        {
                            // First evaluation pass was successful.
                            fov.NormalFov.Add(neighborPosition);
                            // Skips the costlier side-step pass for cells already seen directly.
                            continue;
                        }

                        // Reached only when all nine direct rays were blocked; each side step
                        // supplies its own position and view direction.
                        var positionsToEvaluate = sideStepEvaluator.GetSideSteps(entity, neighborPosition);
                        // For each offset pair, every side step is tried before moving on. A ray
                        // is cast only when the side-step angle test passes, and the first clear
                        // ray ends all three loops.
                        for (int i = 0; i < Offsets.Length; ++i)
                        {
                            for (int k = 0; k < Offsets.Length; ++k)
                            {
                                RaycastOffsets originOffset = Offsets[i];
                                RaycastOffsets targetOffset = Offsets[k];

                                // Check neighboring sidestepable cells to see if we can hit the neighbor by sidestepping.
                                foreach (SideStepResult sideStep in positionsToEvaluate)
                                {
                                    Vector3 sideStepOrigin = ToWorldPosition(sideStep.Position);

                                    if (IsInSideStepAngle(sideStepOrigin, worldNeighborPosition, sideStep.ViewDirection, sideStepAngle, originOffset, targetOffset))
                                    {
                                        if (!HasWalls(sideStepOrigin, worldNeighborPosition, originOffset, targetOffset))
                                        {
                                            result = true;
                                            break;
                                        }
                                    }
                                }

                                if (result)
                                    break;
                            }

                            if (result)
                                break;
                        }

                        if (result)
                        {
                            fov.NormalFov.Add(neighborPosition);
                        }
                    }
                }
            }

            fov.Compute();

            return fov;
        }

        /// <summary>
        /// Grid plane X/Y become world x/z, and the cell's Height becomes world y.
        /// </summary>
        private Vector3 ToWorldPosition(IntVector2D position)
        {
            var planePosition = mGrid.MapToWorldCoordinates(position);
            return new Vector3(planePosition.X, mGrid[position].Height, planePosition.Y);
        }

        /// <summary>
        /// Returns true if any collider on the shifted ray is blocking.
        /// </summary>
        public bool HasWalls(Vector3 worldOrigin, Vector3 worldTarget, RaycastOffsets originOffset, RaycastOffsets targetOffset)
        {
            Vector3 rayOrigin, rayDistance;
            int hitCount = DoRaycast(worldOrigin, worldTarget, originOffset, targetOffset, out rayOrigin, out rayDistance);

            return EvaluateHits(hitCount);
        }

        /// <summary>
        /// Reads the first hitCount entries of mHitsHolder, so it must follow DoRaycast with no
        /// raycast in between. A collider with no GameLogicParametersHolder on itself or a parent
        /// counts as not blocking. Only IsBlocking blocks, and the loop stops at the first such
        /// hit.
        /// </summary>
        private bool EvaluateHits(int hitCount)
        {
            bool hasWall = false;
            for (var i = 0; i < hitCount; i++)
            {
                Collider hitCollider = mHitsHolder[i].collider;
                CellLoSBlockingType blockingType;

                if (!mBlockingTypeCache.TryGetValue(hitCollider, out blockingType))
                {
                    var gameLogicParameterHolder = hitCollider.GetComponentInParent<GameLogicParametersHolder>();

                    blockingType = gameLogicParameterHolder == null ? CellLoSBlockingType.IsNotBlocking : gameLogicParameterHolder.LineOfSight;

                    mBlockingTypeCache.Add(hitCollider, blockingType);
                }

                if (blockingType == CellLoSBlockingType.IsBlocking)
                {
                    hasWall = true;
                    break;
                }
            }
            return hasWall;
        }

        /// <summary>
        /// Lifts both endpoints by their offsets, then moves each one sideways along the horizontal
        /// perpendicular of the unshifted ray. Example: cells at (0,0,0) and (4,0,0) with
        /// Offsets[1] give the points (0,1.5,0) and (4,1.5,0). The perpendicular is (0,0,1), so the
        /// ray runs from (0,1.5,0.15) to (4,1.5,0.35).
        /// </summary>
        private int DoRaycast(Vector3 worldOrigin, Vector3 worldTarget, RaycastOffsets originOffset, RaycastOffsets targetOffset, out Vector3 rayOrigin, out Vector3 rayDistance)
        {
            var tileOriginWorldPos = worldOrigin + originOffset;
            var tileTargetWorldPos = worldTarget + targetOffset;

            rayOrigin = tileOriginWorldPos;
            rayDistance = tileTargetWorldPos - tileOriginWorldPos;

            Vector3 dir = rayDistance;
            // Rotates the direction 90° in the x/z plane; y is dropped, so the sideways shift
            // stays level.
            Vector3 normal1 = new Vector3(-dir.z, 0, dir.x).normalized;
            Vector3 normal2 = new Vector3(-dir.z, 0, dir.x).normalized;
            rayOrigin += normal1 * originOffset.NormalOffsetOrigin;
            tileTargetWorldPos += normal2 * targetOffset.NormalOffsetTarget;

            // Recomputed after the shift so that the ray length below ends exactly at the shifted
            // target.
            rayDistance = tileTargetWorldPos - rayOrigin;

            float rayLength = rayDistance.magnitude;

            int hitCount = Physics.RaycastNonAlloc(rayOrigin, rayDistance, mHitsHolder, rayLength, sGridColliderLayermask);

            return hitCount;
        }

        /// <summary>
        /// startAngle is the horizontal angle between the view direction and the unshifted ray;
        /// targetAngle uses the shifted ray without flattening it. Example: if both are 20°,
        /// angleOffset is 0, and with maxAngle 90 the test is 20 ≤ 45, which passes. Vector3.Angle
        /// yields degrees from 0 to 180.
        /// </summary>
        private bool IsInSideStepAngle(Vector3 worldOrigin, Vector3 worldTarget, IntVector2D viewDirection, float maxAngle, RaycastOffsets originOffset, RaycastOffsets targetOffset)
        {
            Vector3 tileOriginWorldPos = worldOrigin + originOffset;
            Vector3 tileTargetWorldPos = worldTarget + targetOffset;

            Vector3 rayOrigin = tileOriginWorldPos;
            Vector3 rayDistance = tileTargetWorldPos - tileOriginWorldPos;

            Vector3 dir = rayDistance.normalized;
            Vector3 normal1 = new Vector3(-dir.z, 0, dir.x).normalized;
            Vector3 normal2 = new Vector3(-dir.z, 0, dir.x).normalized;

            Vector3D fieldOfVisionForward = viewDirection.ToVector3D().Normalize();
            // Flattening makes startAngle ignore any height difference between the two cells.
            rayDistance.y = 0;
            rayDistance.Normalize();

            float startAngle = Vector3.Angle(new Vector3(fieldOfVisionForward.X, 0, fieldOfVisionForward.Z), rayDistance);

            rayOrigin += normal1 * originOffset.NormalOffsetOrigin;
            tileTargetWorldPos += normal2 * targetOffset.NormalOffsetTarget;

            rayDistance = tileTargetWorldPos - rayOrigin;

            float targetAngle = Vector3.Angle(new Vector3(fieldOfVisionForward.X, 0, fieldOfVisionForward.Z), rayDistance);
            float angleOffset = Mathf.Abs(startAngle - targetAngle);

            return Mathf.Abs(targetAngle - angleOffset) <= maxAngle / 2;
        }

        /// <summary>
        /// The hits are copied with Take/ToArray before the shared buffer can be overwritten.
        /// HasWall comes from the same buffer read, so the copy and the evaluation describe the
        /// same raycast.
        /// </summary>
        public RaycastResult RaycastHitsFor(IntVector2D startPosition, IntVector2D targetPosition, RaycastOffsets originOffset, RaycastOffsets targetOffset)
        {
            var origin = ToWorldPosition(startPosition);
            var target = ToWorldPosition(targetPosition);
            Vector3 rayOrigin, rayDistance;
            int hitCount = DoRaycast(origin, target, originOffset, targetOffset, out rayOrigin, out rayDistance);
            return new RaycastResult(startPosition, targetPosition, originOffset, targetOffset, rayOrigin, rayDistance, mHitsHolder.Take(hitCount).ToArray(), EvaluateHits(hitCount));
        }


        /// <summary>
        /// Returns null without casting when the target fails the side-step angle test, so callers
        /// must check for null.
        /// </summary>
        public RaycastResult RaycastHitsWithSideSteppingFor(IntVector2D startPosition,
            IntVector2D targetPosition, IntVector2D viewDirection,
            float angle, RaycastOffsets originOffset, RaycastOffsets targetOffset)
        {
            var origin = ToWorldPosition(startPosition);
            var target = ToWorldPosition(targetPosition);
            if (!IsInSideStepAngle(origin, target, viewDirection, angle, originOffset, targetOffset))
                return null;

            Vector3 rayOrigin, rayDistance;
            int hitCount = DoRaycast(origin, target, originOffset, targetOffset, out rayOrigin, out rayDistance);
            return new RaycastResult(startPosition, targetPosition, originOffset, targetOffset, rayOrigin, rayDistance, mHitsHolder.Take(hitCount).ToArray(), EvaluateHits(hitCount));
        }
    }
}
