/*
 * Holds a found path as an ordered list of grid positions plus its total movement cost, enumerates
 * those positions in order, and turns the cost into a count of movement actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public class PathResult : IPathResult, IEnumerable<IntVector2D>
    {
        /// <summary>
        /// Shared result with no positions and zero cost.
        /// </summary>
        public static readonly PathResult Empty = new PathResult(new LinkedList<IntVector2D>(), 0);
        private readonly LinkedList<IntVector2D> mPath;
        private readonly int mMovementCost;

        public PathResult(LinkedList<IntVector2D> path, int movementCost)
        {
            // Keeps the caller's list itself, so later changes to that list show here.
            mPath = path;
            mMovementCost = movementCost;
        }

        public IEnumerator<IntVector2D> GetEnumerator()
        {
            return mPath.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int MovementCost
        {
            get { return mMovementCost; }
        }

        public IntVector2D LastPosition
        {
            // Needs at least one position, since an empty list has no Last node.
            get { return mPath.Last.Value; }
        }

        public int NumberOfRequiredMovementActions(int movementRange)
        {
            // One range unit equals 10 cost: cost 25 with range 2 gives 25/20 = 1.25, rounded up
            // to 2 actions.
            return (int)System.Math.Ceiling(MovementCost / (double)(movementRange * 10));
        }
    }
}
