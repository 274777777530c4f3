/*
 * Finds the neighbour cells an entity can side-step into from a start cell, together with the
 * direction it would look from there. GetSideSteps lists the start cell's four cardinal directions
 * with EvaluateWalls, ordered so that directions with a link come first. For each direction it
 * tries both perpendicular neighbours through EvaluateBlockingWall. A neighbour qualifies when the
 * step is low enough and not head-blocked at half sample height, and when its link back toward the
 * wall direction is also not head-blocked. The start cell and component are kept in fields during
 * a call, so one instance serves one query at a time.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    /// <summary>
    /// Value-style result compared field by field; it is mutable, so changing a field changes its
    /// hash.
    /// </summary>
    public class SideStepResult : IEquatable<SideStepResult>
    {
        public bool IsLeftSide;
        public IntVector2D OriginalPosition;
        public IntVector2D Position;
        public IntVector2D ViewDirection;
        public DirectionType WallDirection;

        public bool Equals(SideStepResult other)
        {
            return other != null
                   && OriginalPosition == other.OriginalPosition
                   && Position == other.Position
                   && IsLeftSide == other.IsLeftSide
                   && ViewDirection == other.ViewDirection
                   && WallDirection == other.WallDirection;
        }

        public override bool Equals(object obj)
        {
            var sideStepResult = obj as SideStepResult;
            // Objects of any other type fall back to object equality.
            return sideStepResult != null ? Equals(sideStepResult) : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Combines the hashes with multiplier 397 inside unchecked, so overflow wraps instead
            // of throwing.
            unchecked
            {
                var hashCode = OriginalPosition.GetHashCode();
                hashCode = (hashCode * 397) ^ Position.GetHashCode();
                hashCode = (hashCode * 397) ^ IsLeftSide.GetHashCode();
                hashCode = (hashCode * 397) ^ ViewDirection.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)WallDirection;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return String.Format("{0}(position: {1}, originalPosition: {2}, leftSide: {3}, viewDirection: {4}, wallDirection: {5})", typeof(SideStepResult).Name, Position, OriginalPosition, IsLeftSide, ViewDirection, WallDirection);
        }
    }

    public class SideStepEvaluator : ISideStepEvaluator
    {
        private readonly IRuntimeGrid mRuntimeGrid;
        /// <summary>
        /// Set by GetSideSteps before any wall is evaluated; IsBlockingHead reads its SamplePoints.
        /// </summary>
        private SideSteppingComponent mSideStepComponent;
        /// <summary>
        /// Also set by GetSideSteps; every result records this cell's position as OriginalPosition.
        /// </summary>
        private IRuntimeGridCell mStartCell;

        public SideStepEvaluator(IRuntimeGrid runtimeGrid)
        {
            mRuntimeGrid = runtimeGrid;
        }

        public IEnumerable<SideStepResult> GetSideSteps(IntVector2D position, SideSteppingComponent sourceSideSteppingComponent)
        {
            return GetSideSteps(position, IntVector2D.InvalidVector, sourceSideSteppingComponent);
        }

        /// <summary>
        /// Returns a shared static empty list when the start is off the grid or the component is
        /// null. These lists are shared by all callers, so adding to them would affect every later
        /// empty result.
        /// </summary>
        public IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, IntVector2D endPosition, SideSteppingComponent sourceSideStepping)
        {
            if (!mRuntimeGrid.IsPositionOnGrid(startPosition))
            {
                return sEmptySideStepResult;
            }

            mStartCell = mRuntimeGrid[startPosition];

            if (sourceSideStepping == null)
            {
                return sEmptySideStepResult;
            }

            mSideStepComponent = sourceSideStepping;

            var walls = EvaluateWalls(startPosition);
            List<SideStepResult> results = null;

            foreach (var wall in walls)
            {
                EvaluateBlockingWall(wall, mStartCell, ref results);
            }

            return results ?? sEmptyResults;
        }

        /// <summary>
        /// All four cardinal directions are included whenever the cell exists; linked directions
        /// are inserted at the front. Example: with links only to North and East, the order grows
        /// S, then N,S, then N,S,W, and ends as E,N,S,W.
        /// </summary>
        public List<DirectionType> EvaluateWalls(IntVector2D startPosition)
        {
            if (!mRuntimeGrid.IsPositionOnGrid(startPosition))
            {
                return sEmptyWallDirectionResult;
            }

            List<DirectionType> results = null;

            MapDirectionToWalls(startPosition, new IntVector2D(0, 1), ref results);
            MapDirectionToWalls(startPosition, new IntVector2D(0, -1), ref results);
            MapDirectionToWalls(startPosition, new IntVector2D(-1, 0), ref results);
            MapDirectionToWalls(startPosition, new IntVector2D(1, 0), ref results);

            return results ?? sEmptyWallDirectionResult;
        }

        private List<DirectionType> EvaluateWalls(IntVector2D startPosition, IntVector2D endPosition)
        {
            // Derives the single or diagonal step toward the end position; a diagonal step
            // contributes both an X wall and a Y wall.
            var direction = (endPosition - startPosition).ClipAxis(1);
            List<DirectionType> results = null;
            MapDirectionToWalls(startPosition, direction, ref results);

            return results ?? sEmptyWallDirectionResult;
        }

        /// <summary>
        /// Rejects a missing link, a target cell off the grid, and a rise at or above the jump
        /// threshold. The head check runs only when all three pass.
        /// </summary>
        private bool EvaluateSideStepCell(IRuntimeGridLink link)
        {
            if (link == null)
            {
                return false;
            }

            if (!mRuntimeGrid.IsPositionOnGrid(link.Cell.Position))
            {
                return false;
            }

            // Example: if the link height minus the from-cell height is 1.0 and JumpObstacleMax is
            // 1.0, the step is rejected.
            if (link.Height - link.FromCell.Height >= mRuntimeGrid.ObstacleThresholds.JumpObstacleMax)
            {
                return false;
            }

            return !IsBlockingHead(link, true);
        }

        private bool IsBlockingHead(IRuntimeGridLink link, bool onlyHalfHeight = false)
        {
            return IsBlockingHead(link.FromCell, link, onlyHalfHeight);
        }

        /// <summary>
        /// True as soon as any sample point is blocked; with no sample points nothing blocks. Half
        /// height halves each sample's height before the check.
        /// </summary>
        private bool IsBlockingHead(IRuntimeGridCell cell, IRuntimeGridLink link, bool onlyHalfHeight)
        {
            foreach (var samplePoint in mSideStepComponent.SamplePoints)
            {
                var entityHeight = onlyHalfHeight ? new EntityHeight(samplePoint.Height/2f) : new EntityHeight(samplePoint.Height);
                if (LineOfSightEvaluatorHeight.IsBlockingHead(cell, link, entityHeight))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries both cells perpendicular to the wall direction. A candidate needs a usable
        /// side-step link and a link from that neighbour onward in the wall direction, which is
        /// checked against the start cell at half height.
        /// </summary>
        private void EvaluateBlockingWall(DirectionType wall, IRuntimeGridCell startCell, ref List<SideStepResult> results)
        {
            var sideStepDirections = MapWallToSideStepDirection(wall);
            foreach (var sideStepDirection in sideStepDirections)
            {
                var sideStepLink = startCell.Links[sideStepDirection];
                if (!EvaluateSideStepCell(sideStepLink))
                {
                    continue;
                }

                // Mirror direction into neighbour cell
                var wallLinkInSideStepCell = sideStepLink.Cell.Links[wall];
                if (wallLinkInSideStepCell == null || IsBlockingHead(startCell, wallLinkInSideStepCell, true))
                {
                    continue;
                }

                // Left is the perpendicular turn counter-clockwise from the wall, for example
                // South for an east wall and East for a north wall.
                var isLeft = (wall == DirectionType.East && sideStepDirection == DirectionType.South)
                             || (wall == DirectionType.West && sideStepDirection == DirectionType.North)
                             || (wall == DirectionType.North && sideStepDirection == DirectionType.East)
                             || (wall == DirectionType.South && sideStepDirection == DirectionType.West);

                var result = new SideStepResult
                             {
                                 OriginalPosition = mStartCell.Position,
                                 Position = sideStepLink.Cell.Position,
                                 IsLeftSide = isLeft,
                                 ViewDirection = wallLinkInSideStepCell.Direction.ToVector(),
                                 WallDirection = wall
                             };

                // The list is created only when the first result appears, so an empty outcome
                // returns the shared empty list.
                if (results == null)
                {
                    results = new List<SideStepResult>(2);
                }

                results.Add(result);
            }
        }

        /// <summary>
        /// Returns shared static lists; for values other than the four cardinal directions it
        /// returns null, which EvaluateBlockingWall would iterate. Only MapDirectionToWalls
        /// supplies its input, and it produces cardinal values only.
        /// </summary>
        public static List<DirectionType> MapWallToSideStepDirection(DirectionType wall)
        {
            switch (wall)
            {
                case DirectionType.East:
                case DirectionType.West:
                    return sNorthSouthWall;
                case DirectionType.North:
                case DirectionType.South:
                    return sEastWestWall;
            }

            return null;
        }

        private bool IsValidWall(IRuntimeGridCell cell, DirectionType wallType)
        {
            var link = cell.Links[wallType];
            if (link != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing cell leaves the results unchanged. Each non-zero axis adds exactly one
        /// direction: negative X is West, positive X is East, negative Y is North and positive Y is
        /// South.
        /// </summary>
        private void MapDirectionToWalls(IntVector2D startPosition, IntVector2D clampedDirection, ref List<DirectionType> results)
        {
            var cell = mRuntimeGrid[startPosition];

            if (cell == null)
            {
                return;
            }

            if (clampedDirection.X != 0)
            {
                var wallType = clampedDirection.X < 0 ? DirectionType.West : DirectionType.East;
                var isValidWall = IsValidWall(cell, wallType);

                if (results == null)
                {
                    results = new List<DirectionType>(2);
                }

                // Directions with a link go to the front, so they come before unlinked ones when
                // side steps are evaluated.
                if (isValidWall)
                {
                    results.Insert(0, wallType);
                }
                else
                {
                    results.Add(wallType);
                }
            }

            if (clampedDirection.Y != 0)
            {
                var wallType = clampedDirection.Y < 0 ? DirectionType.North : DirectionType.South;
                var isValidWall = IsValidWall(cell, wallType);
                if (results == null)
                {
                    results = new List<DirectionType>(2);
                }

                if (isValidWall)
                {
                    results.Insert(0, wallType);
                }
                else
                {
                    results.Add(wallType);
                }
            }
        }

        /// <summary>
        /// Separate static empty lists are kept for the different early-return paths.
        /// </summary>
        private static readonly List<SideStepResult> sEmptySideStepResult = new List<SideStepResult>();
        private static readonly List<DirectionType> sNorthSouthWall = new List<DirectionType> { DirectionType.North, DirectionType.South };
        private static readonly List<DirectionType> sEastWestWall = new List<DirectionType> { DirectionType.East, DirectionType.West };
        private static readonly List<DirectionType> sEmptyWallDirectionResult = new List<DirectionType>();
        private static readonly List<SideStepResult> sEmptyResults = new List<SideStepResult>();
    }
}
