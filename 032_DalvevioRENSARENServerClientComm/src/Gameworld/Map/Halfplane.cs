/*
 * Splits the plane into four axis-aligned halves, each tagged with a direction. Each half is
 * tested by a strict comparison of one coordinate of the source and target positions.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class Halfplane
    {
        private readonly Func<IntVector2D, IntVector2D, bool> mPlaneEquation;
        public DirectionType DirectionType { get; private set; }

        private Halfplane(Func<IntVector2D, IntVector2D, bool> planeEquation, DirectionType direction)
        {
            mPlaneEquation = planeEquation;
            DirectionType = direction;
        }

        /// <summary>
        /// For example, source (3,2) and target (1,2) satisfy only the East plane. Equal
        /// coordinates on an axis satisfy neither plane of that axis, so a target on the source
        /// cell matches none.
        /// </summary>
        internal bool DoesApply(IntVector2D sourcePosition, IntVector2D targetPosition)
        {
            return mPlaneEquation(sourcePosition, targetPosition);
        }

        /// <summary>
        /// Returns a new array on each access, holding the four shared instances in East, West,
        /// South, North order.
        /// </summary>
        internal static IEnumerable<Halfplane> Halfplanes => new []
        {
            sPositiveX,
            sNegativeX,
            sPositiveY,
            sNegativeY
        };

        /// <summary>
        /// East applies when the target has a smaller X than the source. South applies, in the same
        /// way, when the target has a smaller Y.
        /// </summary>
        private static readonly Halfplane sPositiveX = new Halfplane((source, target) => source.X > target.X, DirectionType.East);
        private static readonly Halfplane sNegativeX = new Halfplane((source, target) => source.X < target.X, DirectionType.West);
        private static readonly Halfplane sPositiveY = new Halfplane((source, target) => source.Y > target.Y, DirectionType.South);
        private static readonly Halfplane sNegativeY = new Halfplane((source, target) => source.Y < target.Y, DirectionType.North);
    }
}
