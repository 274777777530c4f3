/*
 * Holds the outcome of a path search: an ordered array of positions from start to goal, each with
 * the link and step cost used to enter it, plus the total movement cost and a truncation flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    /// <summary>
    /// The start entry has no link and a cost of 0.
    /// </summary>
    public struct PathResultEntry
    {
        public readonly IntVector2D Position;
        public readonly IRuntimeGridLink Link;
        public readonly float Cost;

        public PathResultEntry(IntVector2D position, IRuntimeGridLink link = null, float cost = 0)
        {
            Position = position;
            Link = link;
            Cost = cost;
        }

        public override string ToString()
        {
            return $"{nameof(PathResultEntry)}(pos: {Position}, link: {Link?.Direction}, cost: {Cost})";
        }
    }

    public static class PathResultExtensions
    {
        /// <summary>
        /// A null result counts as empty, and so does one with no entries.
        /// </summary>
        public static bool IsEmpty(this IPathResult result)
        {
            return result == null || result.Entries.Length == 0;
        }
    }

    public class PathResult : IPathResult
    {
        /// <summary>
        /// Empty and Invalid hold the same data and can be told apart only by reference.
        /// </summary>
        public static readonly PathResult Empty = new PathResult(new PathResultEntry[0], 0, false);
        public static readonly PathResult Invalid = new PathResult(new PathResultEntry[0], 0, false);

        private readonly float mMovementCost;
        private readonly PathResultEntry[] mPath;

        public PathResult(PathResultEntry[] path, float movementCost, bool truncated = false)
        {
            mPath = path;
            mMovementCost = movementCost;
            Truncated = truncated;
        }

        /// <summary>
        /// Rounds the movement cost up: 2.3 gives 3 steps, and 3.0 gives 3.
        /// </summary>
        public int Steps => (int)Math.Ceiling(mMovementCost);
        public bool Truncated { get; }
        public float MovementCost => mMovementCost;
        public PathResultEntry[] Entries => mPath;
        public int Count => mPath.Length;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public ILocomotionParameters Parameters { get; set; }

        public IEnumerable<IntVector2D> Positions => mPath.Select(e => e.Position);
    }
}
